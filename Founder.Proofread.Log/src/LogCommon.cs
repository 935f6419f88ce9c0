/*
 * Finds where the logging library reads and writes files: the folder that log files go to, and the
 * full path of a named configuration file. GetAppDirectory supplies the base folder. A folder
 * stored through SetLogPath comes first; otherwise it uses the web application's physical root
 * during an HTTP request, or the executing assembly's folder outside one. Because the stored
 * folder is static and shared by the whole process, call SetLogPath before logging starts.
 */
using System;
using System.IO;
using System.Web;

namespace Founder.Proofread.Log
{
    /// <summary>
    /// LogCommon 的摘要说明。
    /// </summary>
    public class LogCommon
    {
        /// <summary>
        /// Process-wide log folder; an empty string means none was set, so GetAppDirectory falls
        /// back to the web or assembly folder.
        /// </summary>
        private static string _logPath = "";

        #region public 公用方法

        /// <summary>
        /// 获取配置文件路径
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public static string GetAppConfigPath(string strFileName)
        {
            string strFilePath = string.Empty;
            // Inside a web request the file must sit directly in the base folder; no parent search
            // is done.
            if (HttpContext.Current != null)
            {
                string strCurrent = HttpContext.Current.Request.PhysicalApplicationPath;
                strFilePath = GetAppDirectory() + strFileName;
            }
            else
            {
                strFilePath = GetAppConfigPath(GetAppDirectory(), strFileName);
            }

            // If the upward search finds nothing it returns an empty string, which fails this
            // check, so a missing file ends in FileNotFoundException.
            if (!File.Exists(strFilePath))
            {
                throw new FileNotFoundException("配置文件:" + strFileName + "不存在！");

            }
            return strFilePath;
        }

        /// <summary>
        /// 递归取配置文件路径
        /// </summary>
        /// <param name="strCurrentDirectory"></param>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        private static string GetAppConfigPath(string strCurrentDirectory, string strFileName)
        {
            string m_strFullName = "";
            //目录对象
            DirectoryInfo dir = new DirectoryInfo(strCurrentDirectory);
            foreach (FileInfo fi in dir.GetFiles()) //files in the directory
            {
                if (fi.Name == strFileName)
                {
                    m_strFullName = fi.FullName;
                    break;
                }
            }

            // Not found in this folder, so recurse into the parent: starting from C:\app\bin\ the
            // search tries C:\app\bin, then C:\app, then C:\, and returns empty once past the
            // root.
            if (string.IsNullOrEmpty(m_strFullName))
            {
                DirectoryInfo dirParent = dir.Parent;
                if (dirParent != null)
                    return GetAppConfigPath(dirParent.FullName, strFileName);
            }
            return m_strFullName;
        }

        /// <summary>
        /// 获取当前程序集的路径
        /// </summary>
        /// <returns></returns>
        private static string GetAssemblyPath()
        {
            string path = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            // The folder ends with a separator, e.g. "C:\app\bin\" or "/app/bin/".
            return Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
        }


        /// <summary>
        /// 设置日志目录
        /// </summary>
        /// <param name="logPath"></param>
        /// <returns></returns>
        public static bool SetLogPath(string logPath)
        {
            if (!Directory.Exists(logPath))
                return false;

            // Makes the folder end with a backslash so callers can append a file name, e.g.
            // D:\logs becomes D:\logs\; null or empty input has already returned false above.
            if (!logPath.Substring(logPath.Length - 1, 1).Equals("\\"))
                logPath = logPath + "\\";

            if (!Directory.Exists(logPath))
            {
                return false;
            }
            else
            {
                _logPath = logPath;
                return true;
            }
        }
        /// <summary>
        /// 根据运行时类型获取当前类的根目录
        /// </summary>
        /// <returns></returns>
        public static string GetAppDirectory()
        {
            if (!string.IsNullOrEmpty(_logPath))
                return _logPath;

            string strPath = string.Empty;
            if (HttpContext.Current != null)
            {
                strPath = HttpContext.Current.Request.PhysicalApplicationPath;
            }
            else
            {
                strPath = GetAssemblyPath();
            }
            return strPath;

        }
        #endregion
    }
}
