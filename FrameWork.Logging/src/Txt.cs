/*
 * Appends log entries to a text file through one StreamWriter opened at construction. Each
 * constructor reads file name, header and footer from the "Log" section and resolves the file
 * against the application base directory or a given directory. It creates missing folders and
 * falls back to a randomly named .txt file if opening fails. Write wraps each entry and flushes it
 * at once; Dispose closes the file.
 */
using System;
using System.IO;
using System.Configuration;

namespace FrameWork.Logging
{
    /// <summary>
    /// 文本文件
    /// </summary>
    internal class Txt : ILog, IDisposable
    {
        #region 变量

        /// <summary>
        /// 文本文件
        /// </summary>
        private StreamWriter _sw = null;

        /// <summary>
        /// 文件参数
        /// </summary>
        private string _configFileName = "log.txt";
        private string _configHeaderValue = "\r\n--------------------------------------------\r\n";
        private string _configFooterValue = "\r\n--------------------------------------------\r\n";

        #endregion


        #region 构造函数
        public Txt()
        {
            // When the section exists, it replaces all three defaults at once.
            Config config = (Config)ConfigurationManager.GetSection("Log");
            if (config != null)
            {
                _configFileName = config.FileName;
                _configHeaderValue = config.Header.value;
                _configFooterValue = config.Footer.value;
            }
            // If even the fallback fails, the outer catch leaves _sw null, and each later Write
            // discards its entry inside its own catch.
            try
            {
                // Path.Combine returns fileName unchanged when it is absolute; a relative name
                // such as "logs\app.txt" lands under the base directory, and its folder is created
                // below.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _configFileName);
                string directoryPath = Path.GetDirectoryName(path);
                
                try
                {
                    if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);
                    _sw = new StreamWriter(path, true);
                }
                catch (Exception)
                {
                    // When the folder or file cannot be opened, entries go to a new GUID-named
                    // .txt file in the same folder.
                    _sw = new StreamWriter(Path.Combine(directoryPath, Guid.NewGuid().ToString()+".txt"), true);
                }
               
                
            }
            catch (Exception)
            {
              
            }
        }

        public Txt(string Filepath)
        {
            Config config = (Config)ConfigurationManager.GetSection("Log");
            if (config != null)
            {
                _configFileName = config.FileName;
                _configHeaderValue = config.Header.value;
                _configFooterValue = config.Footer.value;
            }
            try
            {
                string path = Path.Combine(Filepath, _configFileName);
                string directoryPath = Path.GetDirectoryName(path);
                try
                {
                    if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);
                    _sw = new StreamWriter(path, true);
                }
                catch (Exception)
                {
                    _sw = new StreamWriter(Path.Combine(directoryPath, Guid.NewGuid().ToString() + ".txt"), true);
                }
                
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region ILog 成员

        /// <summary>
        /// 文本写入方法v2.0。
        /// 解决：1.显示不完整。2.显示交叉错乱。
        /// </summary>
        /// <param name="str"></param>
        public void Write(string str)
        {
            // Locking the instance keeps entries from concurrent callers on this writer from
            // interleaving; any write error is swallowed, so Write does not throw to its caller.
            lock (this)
            {
                try
                {
                    // Entry layout: header, local time, a tab, the text, footer, then the line
                    // break WriteLine adds; Flush pushes it to the file immediately.
                    _sw.WriteLine(_configHeaderValue + DateTime.Now.ToString() + "\t" + str + _configFooterValue);
                    _sw.Flush();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Only Txt can release the file handle. LogByPath calls this when it changes path.
            if (_sw != null) _sw.Close();
        }

        #endregion

       
    }
}
