/*
 * Runs the 7za command-line tool in a hidden window to extract one archive, and reports success
 * from the tool's exit code.
 */
using System.Diagnostics;
using Founder.Proofread.Log;

namespace BrabeDex.Common
{
    /// <summary>
    /// 通过 7za 解压
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// 解压 archive 到 outDir；password、filter 为空时不使用
        /// </summary>
        public static bool Extract(string exe7za, string archive, string outDir, string password, string filter)
        {
            // x keeps the folder paths stored in the archive, -o names the output folder with no
            // space after it, and -y answers yes to every prompt, so existing files are
            // overwritten.
            string args = string.Format("x \"{0}\" -o\"{1}\" -y", archive, outDir);
            if (!string.IsNullOrEmpty(password))
                args += string.Format(" -p\"{0}\"", password);
            if (!string.IsNullOrEmpty(filter))
                args += string.Format(" \"{0}\"", filter);
            ProcessStartInfo info = new ProcessStartInfo(exe7za, args)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };
            using (Process process = Process.Start(info))
            {
                // Blocks the caller until 7za exits, with no timeout.
                process.WaitForExit();
                if (process.ExitCode != 0)
                    Logger.LogAppInfo(string.Format("解压{0}失败，7za返回{1}", archive, process.ExitCode));
                // Any nonzero exit code is logged with the archive name and gives false.
                return process.ExitCode == 0;
            }
        }
    }
}
