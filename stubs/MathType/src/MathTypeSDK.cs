// Stand-in for the MathType SDK .NET wrapper (MTSDKDN): the members EquationConverter calls, translating in-process.
using System;
using System.Text;

namespace MTSDKDN
{
    /// <summary>传给 MTXFormEqnMgn 的尺寸结构；本替身不填写它（调用方也不读）。</summary>
    public struct MTAPI_DIMS
    {
    }

    public class MathTypeSDK
    {
        public static readonly MathTypeSDK Instance = new MathTypeSDK();

        /// <summary>源类型：公式文本（LaTeX 或 MathML）；其他源类型为 MTEF 数据。目标类型：文件、剪贴板。</summary>
        public const short SourceText = 1;
        public const short TargetFile = 3;
        public const short TargetClipboard = 4;

        // 当前的输出翻译器；null 表示输出原生公式数据（Base64 MTEF）
        private string m_translator;

        /// <summary>
        /// The options and timeout arguments are ignored, and 0 comes back at once with nothing
        /// connected. The SDK call waits up to the timeout for MathType and returns an error code
        /// when it cannot reach it.
        /// </summary>
        public int MTAPIConnectMgn(int options, int timeout)
        {
            return 0;
        }

        public int MTAPIDisconnectMgn()
        {
            return 0;
        }

        public int MTXFormResetMgn()
        {
            m_translator = null;
            return 0;
        }

        /// <summary>只认 MathML 翻译器（名称含 "MathML"），其他名称返回错误。</summary>
        public int MTXFormSetTranslatorMgn(ushort options, string translator)
        {
            if (translator == null || translator.IndexOf("MathML", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return -1;
            }
            m_translator = translator;
            return 0;
        }

        /// <summary>
        /// 公式文本源交给 EquationRenderer 排成公式写到文件或剪贴板；其他源是内存中的 MTEF 字节，结果写入 dst。
        /// 未设翻译器时输出 Base64 MTEF，否则输出 MathML 2；无法解析的数据返回 -1。
        /// </summary>
        public int MTXFormEqnMgn(short srcType, short srcFmt, byte[] src, int srcLen, short dstType, short dstFmt,
            StringBuilder dst, int dstLen, string dstPath, ref MTAPI_DIMS dims)
        {
            if (src == null || srcLen <= 0)
            {
                return -1;
            }
            if (srcType == SourceText)
            {
                return EquationRenderer.Render(src, srcLen, dstType, dstFmt, dstPath);
            }
            if (m_translator == null)
            {
                dst.Append(Convert.ToBase64String(src, 0, srcLen));
                return 0;
            }
            string mml = MtefToMathML.Translate(src, srcLen);
            if (mml == null)
            {
                return -1;
            }
            dst.Append(mml);
            return 0;
        }
    }
}
