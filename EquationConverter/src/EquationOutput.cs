/*
 * Describes the target of an equation conversion: the SDK type, format and translator name go in,
 * and the converted text comes out in strEquation. GetLength sizes the result buffer from the MTEF
 * length, and Put writes the result. The text subclass writes strEquation to strFileName.
 */
using System.IO;

namespace EquationConverter
{
    /// <summary>
    /// 公式输出：strOutTrans 为 SDK 翻译器名称（空串表示原生 MTEF），转换结果放在 strEquation，Put 写出。
    /// </summary>
    abstract class EquationOutput
    {
        public string strFileName;
        public string strOutTrans;
        public string strEquation;
        // 传给 SDK 的目标类型与格式
        public short iType;
        public short iFormat;

        public abstract int GetLength(int iMTEF_Length);

        public abstract bool Put();
    }

    class EquationOutputFileText : EquationOutput
    {
        public EquationOutputFileText(string strFile, string strTrans)
        {
            strFileName = strFile;
            strOutTrans = strTrans;
        }

        /// <summary>文本结果的缓冲长度：MathML 文本远长于 MTEF 数据。</summary>
        public override int GetLength(int iMTEF_Length)
        {
            // Example: 200 MTEF bytes give 200 * 64 + 1024 = 13824 characters.
            return iMTEF_Length * 64 + 1024;
        }

        public override bool Put()
        {
            File.WriteAllText(strFileName, strEquation);
            return true;
        }
    }
}
