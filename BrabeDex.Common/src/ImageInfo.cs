/*
 * Data holder for one tagged document image, with fields for both a floating Shape and an
 * InlineShape plus file paths, page, size, parsed alt-text tag and layout.
 */
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 文档中一张带标记的图片：Word对象、在解压目录中的图片文件、页码、尺寸、图题与版式
    /// </summary>
    public class ImageInfo
    {
        public bool isInline;
        public bool IsInTable;
        public string picNote;
        public string pageIndex;
        public string imagePath;
        public string originalImagePath;
        public Word.Shape shape;
        public Word.InlineShape inlineShape;
        public ImageSize Size;
        public ImageProperty imageProperty;
        public ImageLayout imageLayout;
    }
}
