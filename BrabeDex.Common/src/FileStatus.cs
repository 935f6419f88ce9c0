/*
 * Follows the classes-root registry chain from an extension's default value to its ProgID, then to
 * that ProgID's shell\open\command default value. It returns that command line as stored.
 */
using Microsoft.Win32;

namespace BrabeDex.Common
{
    /// <summary>
    /// 文件类型的关联程序
    /// </summary>
    public static class FileStatus
    {
        /// <summary>
        /// 打开该扩展名文件的命令，没有关联时返回空串
        /// </summary>
        public static string GetFileOpenPath(string extension)
        {
            try
            {
                using (RegistryKey ext = Registry.ClassesRoot.OpenSubKey(extension))
                {
                    string progId = ext == null ? null : ext.GetValue("") as string;
                    // A missing extension key or an empty default value means there is no
                    // association.
                    if (string.IsNullOrEmpty(progId))
                        return string.Empty;
                    using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command"))
                    {
                        return command == null ? string.Empty : (command.GetValue("") as string ?? string.Empty);
                    }
                }
            }
            catch
            {
                // Registry access errors are treated like a missing association.
                return string.Empty;
            }
        }
    }
}
