/*
 * Looks up an executable's registered full path under the machine-wide App Paths registry key and
 * confirms the file exists before returning it.
 */
using System.IO;
using Microsoft.Win32;

namespace BrabeDex.Common
{
    /// <summary>
    /// 已安装程序的路径
    /// </summary>
    public static class GetAppPath
    {
        /// <summary>
        /// 按程序文件名（如 AcroRd32.exe）查注册的安装路径，没有时返回空串
        /// </summary>
        public static string GetApplicationspdfAppPath(string exeName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + exeName))
                {
                    // The key's default value holds the path, possibly in quotes, so quotes are
                    // trimmed before the existence check and in the result.
                    string path = key == null ? null : key.GetValue("") as string;
                    return !string.IsNullOrEmpty(path) && File.Exists(path.Trim('"')) ? path.Trim('"') : string.Empty;
                }
            }
            catch
            {
                // Any registry failure is reported the same way as not found.
                return string.Empty;
            }
        }
    }
}
