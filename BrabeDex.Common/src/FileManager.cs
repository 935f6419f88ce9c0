/*
 * Paths live under a folder named after the plugin in the user's temp directory, and each getter
 * creates its folder before returning it. DeleteSpaceFile prunes that tree by age. CopyFile turns
 * copy errors into a user message plus details instead of throwing.
 */
using System;
using System.IO;
using Founder.Proofread.Log;

namespace BrabeDex.Common
{
    /// <summary>
    /// 临时目录、文件大小与拷贝
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// 插件的临时目录（升级包下载等）
        /// </summary>
        public static string GetWordTemp()
        {
            string path = Path.Combine(Path.GetTempPath(), PluginName._pluginName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// 文档临时副本目录
        /// </summary>
        public static string GetTempFolder()
        {
            string path = Path.Combine(GetWordTemp(), "Temp");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// 7za：程序目录下的 7za.exe，没有时用系统中的 7za
        /// </summary>
        public static string Get7zaFilePath()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "7za.exe");
            if (File.Exists(path))
                return path;
            // Searches each PATH entry for a file named exactly 7za with no extension. If none is
            // found, the program-directory path is returned even though no file exists there.
            foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                if (!string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, "7za")))
                    return Path.Combine(dir, "7za");
            }
            return path;
        }

        /// <summary>
        /// 文件大小（MB）
        /// </summary>
        public static double GetFileSize(string file)
        {
            return new FileInfo(file).Length / 1024.0 / 1024.0;
        }

        /// <summary>
        /// 清理临时目录中一天前留下的副本
        /// </summary>
        public static void DeleteSpaceFile()
        {
            foreach (string file in Directory.GetFiles(GetWordTemp(), "*", SearchOption.AllDirectories))
            {
                try
                {
                    // Age is judged by last write time. Files written within the past 24 hours are
                    // kept, directories are never removed, and a file that cannot be read or
                    // deleted is skipped.
                    if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-1))
                        File.Delete(file);
                }
                catch { }
            }
        }

        /// <summary>
        /// 拷贝文件（覆盖）。失败时 message 为提示用户的文字（由调用方提示），details 为异常信息
        /// </summary>
        public static bool CopyFile(string src, ref string dest, ref string message, ref string details, bool showTip = true)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(src, dest, true);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                details = ex.Message;
                // Compares the exact type, so subclasses such as FileNotFoundException get the
                // generic copy message rather than the file-in-use one.
                message = ex.GetType() == typeof(IOException)
                    ? "文件已在其他软件中打开，请关闭后重试。"
                    : string.Format("拷贝文件“{0}”失败，请检查后重试。", Path.GetFileName(src));
                return false;
            }
        }
    }
}
