/*
 * Host-environment helpers: finding installed browsers from the machine registry and the PATH, a
 * repair hook for the host's open mode, and creating the temp folder for upload copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace BrabeDex.Common
{
    /// <summary>
    /// 宿主（Word/WPS）与本机环境相关的处理
    /// </summary>
    public static partial class WordProccess
    {
        /// <summary>
        /// 本机已安装的浏览器：名称 -> 程序路径
        /// </summary>
        public static Dictionary<string, string> GetLocalBrowser()
        {
            Dictionary<string, string> browsers = new Dictionary<string, string>();
            try
            {
                using (RegistryKey clients = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet"))
                {
                    // A missing key yields no entries. Each client's default open command is used
                    // once its surrounding quotes are trimmed and the file exists, so a command
                    // with arguments after the path is skipped.
                    foreach (string name in clients == null ? new string[0] : clients.GetSubKeyNames())
                    {
                        using (RegistryKey command = clients.OpenSubKey(name + @"\shell\open\command"))
                        {
                            string exe = command == null ? null : (command.GetValue("") as string)?.Trim('"');
                            if (!string.IsNullOrEmpty(exe) && File.Exists(exe))
                                browsers[name] = exe;
                        }
                    }
                }
            }
            catch { }
            // Registry errors are swallowed above, so this PATH scan still runs. Four fixed names
            // are tried in each directory; the first directory holding a name wins, and empty PATH
            // entries test an empty path that never exists.
            foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                foreach (string name in new[] { "firefox", "chromium", "google-chrome", "microsoft-edge" })
                {
                    string exe = string.IsNullOrEmpty(dir) ? "" : Path.Combine(dir, name);
                    if (!browsers.ContainsKey(name) && File.Exists(exe))
                        browsers[name] = exe;
                }
            }
            return browsers;
        }

        /// <summary>
        /// WPS 打开模式的注册表修复，修复后返回true（需重启宿主）；不是WPS宿主时无需修复
        /// </summary>
        public static bool WpsOpenModelRepair()
        {
            // Always answers that no repair was made, so nothing asks for a host restart.
            return false;
        }

        /// <summary>
        /// 待上传文件副本的目录
        /// </summary>
        public static string GetCopyPath(string dirName)
        {
            string path = Path.Combine(FileManager.GetTempFolder(), dirName);
            // CreateDirectory does nothing when the folder exists and creates any missing parents.
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
