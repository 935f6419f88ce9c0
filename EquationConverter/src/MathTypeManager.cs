/*
 * Uses the MathType SDK to turn a UTF-8 text file into an equation file or a clipboard picture,
 * and kills MathType processes. Each conversion opens its own SDK session, resets the translation
 * manager, runs one transform and closes the session in finally. Success needs both a zero SDK
 * return code and the output actually appearing, as a file or as clipboard data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MTSDKDN;

namespace EquationConverter
{
    /// <summary>
    /// 经MathType SDK把公式文本（LaTeX "$…$" 或 MathML 文件）转成公式文件或剪贴板上的公式对象
    /// </summary>
    public class MathTypeManager
    {
        /// <summary>
        /// 连接不上SDK时抛出异常
        /// </summary>
        public void IsConnect()
        {
            // Opens a session and closes it again at once, only to test that the SDK is reachable.
            MTSDK sdk = new MTSDK();
            if (!sdk.Init())
                throw new InvalidOperationException("MathType SDK 连接失败");
            sdk.DeInit();
        }

        public bool LocalToFile(TextFileTypeEnum textType, FileTypeEnum fileType, string inTextPath, string outPath)
        {
            // Old output is deleted first, so the existence check after Translate reflects this
            // run and not a stale file.
            if (File.Exists(outPath))
                File.Delete(outPath);
            return Translate(textType, inTextPath, MathTypeSDK.TargetFile, (short)fileType, outPath) && File.Exists(outPath);
        }

        public bool LocalToClipboard(TextFileTypeEnum textType, string inTextPath)
        {
            // No target format or path is passed. Success needs a zero SDK return and a metafile
            // picture on the clipboard.
            return Translate(textType, inTextPath, MathTypeSDK.TargetClipboard, 0, null) && Clipboard.ContainsData(DataFormats.MetafilePict);
        }

        private bool Translate(TextFileTypeEnum textType, string inTextPath, short dstType, short dstFmt, string dstPath)
        {
            if (!File.Exists(inTextPath))
                return false;
            // Reading with an explicit UTF-8 encoding drops a leading byte order mark before the
            // text is re-encoded to the bytes the SDK receives.
            byte[] src = Encoding.UTF8.GetBytes(File.ReadAllText(inTextPath, Encoding.UTF8));
            MTSDK sdk = new MTSDK();
            if (!sdk.Init())
                return false;
            try
            {
                // A nonzero reset aborts the conversion; the finally block still closes the
                // session.
                if (MathTypeSDK.Instance.MTXFormResetMgn() != 0)
                    return false;
                MTAPI_DIMS dims = new MTAPI_DIMS();
                // Destination buffer of twice the source length plus 1024; its capacity is passed
                // to the SDK as the limit.
                StringBuilder dst = new StringBuilder(src.Length * 2 + 1024);
                return MathTypeSDK.Instance.MTXFormEqnMgn(MathTypeSDK.SourceText, (short)textType, src, src.Length, dstType, dstFmt, dst, dst.Capacity, dstPath, ref dims) == 0;
            }
            finally
            {
                sdk.DeInit();
            }
        }
    }

    /// <summary>
    /// 结束MathType编辑器及SDK服务进程，避免其占用公式转换
    /// </summary>
    public static class MathTypeHelper
    {
        public static void KillMathType(bool isWps)
        {
            Kill("MathType");
        }

        /// <summary>
        /// Kills both the editor and the SDK server processes.
        /// </summary>
        public static void KillMathTypeServer(bool isWps)
        {
            Kill("MathType");
            Kill("MTSDKServer");
        }

        /// <summary>
        /// Each matching process is killed separately. One that has already exited or cannot be
        /// killed is ignored, so the rest are still killed.
        /// </summary>
        private static void Kill(string name)
        {
            foreach (Process process in Process.GetProcessesByName(name))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
