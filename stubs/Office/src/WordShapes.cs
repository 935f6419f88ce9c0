// Stand-in for Word's inline pictures, floating shapes, OLE objects, fields and revisions: an inline shape is one "/" character of the text with its picture bytes and alternative text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using W = DocumentFormat.OpenXml.Wordprocessing;
using WP = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using V = DocumentFormat.OpenXml.Vml;
using O = DocumentFormat.OpenXml.Vml.Office;

namespace Microsoft.Office.Interop.Word
{
    public enum WdInlineShapeType
    {
        wdInlineShapeEmbeddedOLEObject = 1,
        wdInlineShapePicture = 3,
        wdInlineShapeLinkedPicture = 4
    }

    public enum WdFieldType
    {
        wdFieldIncludePicture = 67
    }

    public enum WdRevisionType
    {
        wdRevisionDelete = 2
    }

    public enum WdCollapseDirection
    {
        wdCollapseStart = 1
    }

    public enum WdBaselineAlignment
    {
        wdBaselineAlignAuto = 4
    }

    public partial class Document
    {
        internal readonly List<InlineShape> InlineShapeList = new List<InlineShape>();

        /// <summary>The stand-in's documents hold no fields.</summary>
        public Fields Fields { get { return new Fields(); } }
        public InlineShapes InlineShapes { get { return Content.InlineShapes; } }

        /// <summary>Word's Close as called with the option value itself.</summary>
        public void Close(object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }

        /// <summary>
        /// Reads the inline pictures (w:drawing) and OLE objects (w:object: its picture, v:shape alt and ProgID) of the .docx's
        /// paragraphs: each becomes a "/" at its place in the text, keeping its picture bytes, alternative text and XML for Save.
        /// </summary>
        internal void LoadShapes(string path)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Open(path, false))
            {
                MainDocumentPart main = package.MainDocumentPart;
                int position = 0;
                foreach (W.Paragraph paragraph in main.Document.Body.Elements<W.Paragraph>())
                {
                    foreach (OpenXmlElement element in Leaves(paragraph))
                    {
                        string rid, alt, progId = null;
                        if (element is W.Drawing)
                        {
                            var blip = element.Descendants<A.Blip>().FirstOrDefault();
                            var docPr = element.Descendants<WP.DocProperties>().FirstOrDefault();
                            rid = blip == null || blip.Embed == null ? null : blip.Embed.Value;
                            alt = docPr == null || docPr.Description == null ? "" : docPr.Description.Value;
                        }
                        else if (element is W.EmbeddedObject)
                        {
                            var data = element.Descendants<V.ImageData>().FirstOrDefault();
                            var vshape = element.Descendants<V.Shape>().FirstOrDefault();
                            var ole = element.Descendants<O.OleObject>().FirstOrDefault();
                            rid = data == null || data.RelationshipId == null ? null : data.RelationshipId.Value;
                            alt = vshape == null || vshape.Alternate == null ? "" : vshape.Alternate.Value;
                            progId = ole == null || ole.ProgId == null ? "" : ole.ProgId.Value;
                        }
                        else
                        {
                            position += element.InnerText.Length;
                            continue;
                        }
                        if (rid == null)
                            continue;
                        byte[] picture;
                        using (Stream stream = main.GetPartById(rid).GetStream())
                        using (var ms = new MemoryStream())
                        {
                            stream.CopyTo(ms);
                            picture = ms.ToArray();
                        }
                        AddShape(position++, picture, progId).SetLoaded(alt, element.OuterXml);
                    }
                    position++;
                }
            }
            Saved = true;
        }

        // 段落中依次出现的文字、图片与对象（其内部不再展开）
        private static IEnumerable<OpenXmlElement> Leaves(OpenXmlElement element)
        {
            foreach (OpenXmlElement child in element.ChildElements)
            {
                if (child is W.Drawing || child is W.EmbeddedObject || child is OpenXmlLeafTextElement)
                    yield return child;
                else
                    foreach (OpenXmlElement leaf in Leaves(child))
                        yield return leaf;
            }
        }

        /// <summary>
        /// The body Save writes: the paragraphs' text, with each picture's or object's XML at its "/". A pasted equation gets its
        /// picture as an image part of main, its object data as an embedded object part and a w:object of its own.
        /// </summary>
        internal W.Body BuildBody(MainDocumentPart main)
        {
            foreach (InlineShape shape in InlineShapeList.Where(s => s.DrawingXml == null))
            {
                bool wmf = shape.Picture.Length > 4 && BitConverter.ToUInt32(shape.Picture, 0) == 0x9AC6CDD7;
                ImagePart image = main.AddImagePart(wmf ? ImagePartType.Wmf : ImagePartType.Png);
                using (var ms = new MemoryStream(shape.Picture))
                    image.FeedData(ms);
                string data = "";
                if (shape.ObjectData != null)
                {
                    EmbeddedObjectPart ole = main.AddEmbeddedObjectPart("application/vnd.openxmlformats-officedocument.oleObject");
                    using (var ms = new MemoryStream(shape.ObjectData))
                        ole.FeedData(ms);
                    data = " r:id='" + main.GetIdOfPart(ole) + "'";
                }
                shape.DrawingXml = "<w:object xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main' xmlns:v='urn:schemas-microsoft-com:vml' xmlns:o='urn:schemas-microsoft-com:office:office' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'>"
                    + "<v:shape style='width:" + shape.Width + "pt;height:" + shape.Height + "pt'><v:imagedata r:id='" + main.GetIdOfPart(image) + "'/></v:shape>"
                    + "<o:OLEObject Type='Embed' ProgID='" + shape.OLEFormat.ProgID + "' DrawAspect='Content'" + data + "/></w:object>";
            }
            var body = new W.Body();
            int start = 0;
            foreach (string text in Paragraphs)
            {
                var paragraph = new W.Paragraph();
                int from = 0;
                foreach (InlineShape shape in InlineShapeList.Where(s => s.Start >= start && s.Start < start + text.Length && s.DrawingXml != null).OrderBy(s => s.Start))
                {
                    AddText(paragraph, text.Substring(from, shape.Start - start - from));
                    OpenXmlElement element = shape.OLEFormat == null ? (OpenXmlElement)new W.Drawing(shape.DrawingXml) : new W.EmbeddedObject(shape.DrawingXml);
                    foreach (WP.DocProperties docPr in element.Descendants<WP.DocProperties>())
                        docPr.Description = shape.AlternativeText;
                    foreach (V.Shape vshape in element.Descendants<V.Shape>())
                        vshape.Alternate = shape.AlternativeText;
                    paragraph.AppendChild(new W.Run(element));
                    from = shape.Start - start + 1;
                }
                AddText(paragraph, text.Substring(from));
                body.AppendChild(paragraph);
                start += text.Length + 1;
            }
            return body;
        }

        private static void AddText(W.Paragraph paragraph, string text)
        {
            if (text.Length > 0 || !paragraph.HasChildren)
                paragraph.AppendChild(new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve }));
        }

        /// <summary>Inserts a picture (or, with progId, an OLE object shown by the picture) as one character at position.</summary>
        internal InlineShape AddShape(int position, byte[] picture, string progId)
        {
            Replace(position, position, "/");
            var shape = new InlineShape(this, position, picture, progId);
            InlineShapeList.Add(shape);
            return shape;
        }
    }

    public class InlineShape : Anchor
    {
        private readonly Document _doc;

        internal InlineShape(Document doc, int position, byte[] picture, string progId)
        {
            _doc = doc;
            Start = position;
            End = position + 1;
            Picture = picture;
            if (progId != null)
                OLEFormat = new OLEFormat { ProgID = progId };
            // A picture that Image.FromStream cannot read leaves Width and Height at 0 in this
            // stub, where Word reports the shape's real size.
            try
            {
                using (Image image = Image.FromStream(new MemoryStream(picture)))
                {
                    Width = image.Width * 72f / image.HorizontalResolution;
                    Height = image.Height * 72f / image.VerticalResolution;
                }
            }
            catch (Exception)
            {
                // 读不出的图片（如部分图元文件）尺寸记为0
            }
        }

        /// <summary>The w:drawing or w:object it was read from (null for a pasted equation), written back by Save.</summary>
        internal string DrawingXml;

        internal void SetLoaded(string alternativeText, string drawingXml)
        {
            _alternativeText = alternativeText;
            DrawingXml = drawingXml;
        }

        /// <summary>The picture file's bytes.</summary>
        internal byte[] Picture;
        /// <summary>A pasted equation's object data (an OLE compound file), null otherwise.</summary>
        internal byte[] ObjectData;
        public OLEFormat OLEFormat { get; private set; }
        /// <summary>
        /// Type is chosen only by whether an OLEFormat exists, so a shape is only ever a picture or
        /// an embedded object. A linked picture is never reported as wdInlineShapeLinkedPicture, as
        /// Word would report it.
        /// </summary>
        public WdInlineShapeType Type { get { return OLEFormat == null ? WdInlineShapeType.wdInlineShapePicture : WdInlineShapeType.wdInlineShapeEmbeddedOLEObject; } }
        /// <summary>
        /// Setting Width or Height only stores the number, unlike Word, which resizes the shape.
        /// BuildBody reads them only for a pasted equation; a loaded shape is written back from its
        /// DrawingXml at its old size.
        /// </summary>
        public float Width { get; set; }
        public float Height { get; set; }

        private string _alternativeText = "";
        public string AlternativeText
        {
            get { Check(); return _alternativeText; }
            set { Check(); _alternativeText = value ?? ""; _doc.Saved = false; }
        }

        public Range Range { get { Check(); return new Range(_doc, Start, End); } }

        public void Select()
        {
            Range.Select();
        }

        public void Delete()
        {
            Range.Delete(null, null);
        }

        /// <summary>Its character was deleted: Word reports the object as deleted.</summary>
        private void Check()
        {
            if (!_doc.InlineShapeList.Contains(this))
                throw new COMException("请求的对象已被删除。");
        }
    }

    public class OLEFormat
    {
        public string ProgID { get; internal set; }
    }

    public class InlineShapes : IEnumerable
    {
        private readonly List<InlineShape> _shapes;

        internal InlineShapes(List<InlineShape> shapes)
        {
            _shapes = shapes;
        }

        public int Count { get { return _shapes.Count; } }

        /// <summary>1-based, in document order.</summary>
        public InlineShape this[int index] { get { return _shapes[index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return _shapes.GetEnumerator();
        }
    }

    /// <summary>A floating shape; the stand-in's documents hold none, so a ShapeRange is always empty.</summary>
    public class Shape
    {
        public float Width { get; set; }
        public float Height { get; set; }
        public Range Anchor { get; internal set; }
        public string AlternativeText { get; set; }
    }

    public class ShapeRange : IEnumerable
    {
        public int Count { get { return 0; } }

        public IEnumerator GetEnumerator()
        {
            return Enumerable.Empty<Shape>().GetEnumerator();
        }
    }

    public class Field
    {
        public WdFieldType Type { get; internal set; }
        public Range Result { get; internal set; }

        /// <summary>
        /// Does nothing in this stub, unlike Word, where Unlink replaces the field with its most
        /// recent result.
        /// </summary>
        public void Unlink()
        {
        }
    }

    public class Fields : IEnumerable
    {
        public int Count { get { return 0; } }
        /// <summary>
        /// Any index throws in this stub, since the collection is always empty; Word returns the
        /// field at that index.
        /// </summary>
        public Field this[int index] { get { throw new COMException("集合所要求的成员不存在。"); } }

        public IEnumerator GetEnumerator()
        {
            return Enumerable.Empty<Field>().GetEnumerator();
        }
    }

    public class Revision
    {
        public WdRevisionType Type { get; internal set; }
    }

    /// <summary>The stand-in keeps no tracked changes, so every range has no revisions.</summary>
    public class Revisions : IEnumerable
    {
        public int Count { get { return 0; } }

        public IEnumerator GetEnumerator()
        {
            return Enumerable.Empty<Revision>().GetEnumerator();
        }
    }

    public class Paragraphs
    {
        public WdBaselineAlignment BaseLineAlignment { get; set; } = WdBaselineAlignment.wdBaselineAlignAuto;
    }

    /// <summary>Range.Information[type], as Word's indexed property reads in C#.</summary>
    public class RangeInformation
    {
        private readonly Range _range;

        internal RangeInformation(Range range)
        {
            _range = range;
        }

        public object this[WdInformation Type] { get { return _range.get_Information(Type); } }
    }

    public partial class Range
    {

        public RangeInformation Information { get { return new RangeInformation(this); } }
        public Revisions Revisions { get { return new Revisions(); } }
        public Fields Fields { get { return new Fields(); } }
        public Paragraphs Paragraphs { get; } = new Paragraphs();

        public InlineShapes InlineShapes
        {
            get { return new InlineShapes(Document.InlineShapeList.Where(s => s.Start >= Start && s.End <= End).OrderBy(s => s.Start).ToList()); }
        }

        public bool IsEqual(Range range)
        {
            return range != null && range.Document == Document && range.Start == Start && range.End == End;
        }

        public void InsertBefore(string text)
        {
            Document.Replace(Start, Start, text);
            End += (text ?? "").Length;
        }

        /// <summary>The Count-th character before this range (units other than characters are not told apart).</summary>
        public Range Previous(object Unit = null, object Count = null)
        {
            int count = Count is int ? (int)Count : 1;
            int start = Math.Max(0, Start - count);
            return new Range(Document, start, Math.Min(start + 1, Start));
        }

        public void Collapse(WdCollapseDirection Direction)
        {
            if (Direction == WdCollapseDirection.wdCollapseStart)
                End = Start;
            else
                Start = End;
        }

        /// <summary>
        /// Unit and Count are ignored, so only the range's own text is removed and a collapsed
        /// range deletes nothing. Word uses them to delete that many units from a collapsed range.
        /// </summary>
        public void Delete(object Unit, object Count)
        {
            Document.Replace(Start, End, "");
            End = Start;
        }

        /// <summary>Puts the range's first picture on the clipboard as a bitmap.</summary>
        public void CopyAsPicture()
        {
            InlineShape shape = InlineShapes.Cast<InlineShape>().FirstOrDefault();
            if (shape == null)
                return;
            using (Image image = Image.FromStream(new MemoryStream(shape.Picture)))
                Clipboard.SetImage(new Bitmap(image));
        }

        /// <summary>Pastes the equation on the clipboard (its metafile and its "Embed Source" object data) as an OLE equation object at the range.</summary>
        public void Paste()
        {
            // Only a metafile on the clipboard can be pasted, and always as an object with the
            // fixed ProgID Equation.DSMT4. Word also pastes text and other formats, while this
            // stub throws when no metafile is there.
            byte[] picture = Clipboard.GetData(DataFormats.MetafilePict) as byte[];
            if (picture == null)
                throw new COMException("命令失败：剪贴板中没有可粘贴的公式。");
            Document.AddShape(Start, picture, "Equation.DSMT4").ObjectData = Clipboard.GetData("Embed Source") as byte[];
            End = Start + 1;
        }
    }

    public partial class Font
    {
        /// <summary>Raised/lowered position in points; the stand-in keeps no formatting for it.</summary>
        public int Position { get; set; }
    }

    public partial class Selection
    {
        public InlineShapes InlineShapes { get { return Range.InlineShapes; } }
        public ShapeRange ShapeRange { get { return new ShapeRange(); } }
        public Font Font { get { return Range.Font; } }

        public void Paste()
        {
            Range.Paste();
        }
    }
}
