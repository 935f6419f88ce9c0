/*
 * SetInfo stores an id and a Word inline shape reference, and Reset writes that stored reference
 * back into the caller's variable.
 */
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 经剪贴板截取的嵌入图片：截取前记下图片，截取后把引用还原为它
    /// </summary>
    public class InlineShapeInfo
    {
        public string id;
        private Word.InlineShape _inlineShape;

        public void SetInfo(string id, ref Word.InlineShape inlineShape)
        {
            this.id = id;
            _inlineShape = inlineShape;
        }

        public void Reset(ref Word.InlineShape inlineShape)
        {
            // Reset must follow SetInfo, otherwise it assigns null.
            inlineShape = _inlineShape;
        }
    }
}
