/*
 * Data holder for one formula-recognition row: source image path, LaTeX and MathML results, result
 * image path, check flags, display state and the Word inline shape.
 */
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 公式识别面板中的一条记录：原图、识别结果文件与结果图、状态及文档中的图片/公式
    /// </summary>
    public class FormulaImageInfo
    {
        public string imageId;
        public bool isFormula;
        public bool isFormulaCheck;
        public bool isResultMathML;
        public ImageDisplayType ResultdisplayType;
        public string originalJpgPath;
        public string imageLatex;
        public string imagemathxml;
        public string imageResultPath;
        public Word.InlineShape inlineShape;
    }
}
