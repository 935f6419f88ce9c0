/*
 * Holds one formula's id, ProgID and two input paths, and derives each MathML output path by
 * appending _mathml.xml to the input path; for example, f1.wmf gives f1.wmf_mathml.xml.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 一致性检查的一个公式：显示用的WMF、公式对象数据及两者转出的MathML文件（与输入同目录）
    /// </summary>
    public class FormulaCheckInfo
    {
        public string id;
        public string wmfPath;
        public string objectBinPath;
        public string wmfMathML;
        public string objectBinMathML;
        public string progID;

        public FormulaCheckInfo(string id, string wmfPath, string objectBinPath, string progId)
        {
            this.id = id;
            this.wmfPath = wmfPath;
            this.objectBinPath = objectBinPath;
            progID = progId;
            wmfMathML = wmfPath + "_mathml.xml";
            objectBinMathML = objectBinPath + "_mathml.xml";
        }
    }
}
