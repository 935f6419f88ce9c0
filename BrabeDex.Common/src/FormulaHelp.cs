/*
 * Helpers for formula recognition in three groups. Open XML reads of a saved .docx extract every
 * part and find marked images inside deleted revisions. Word interop edits on live documents
 * handle image tags in alternative text, unlink picture fields and delete shapes and spaces. File
 * checks compare and test MathML output. Progress helpers write a percentage onto a button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Founder.Proofread.Log;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 公式识别面板的文档、图片标记与MathML辅助方法
    /// </summary>
    public static class FormulaHelp
    {
        public static void ParseResultdisplayType(string text, ref ImageDisplayType displayType)
        {
            ImageDisplayType value;
            // Enum.TryParse is case-sensitive here and also accepts numeric strings; on failure
            // displayType keeps its previous value.
            if (Enum.TryParse(text, out value))
                displayType = value;
        }

        public static void SaveDocument(Word.Document doc)
        {
            try
            {
                doc.Save();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 把docx包中的各部件写到dir下，路径与包内地址相同（如 dir/word/media/image1.png）
        /// </summary>
        public static void ExtractDocument(string docx, string dir)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Open(docx, false))
            {
                var seen = new HashSet<Uri>();
                // Starts from the package-level parts. The seen set writes a part reachable
                // through several relationships only once and stops cycles.
                var parts = new Stack<OpenXmlPart>(package.Parts.Select(p => p.OpenXmlPart));
                while (parts.Count > 0)
                {
                    OpenXmlPart part = parts.Pop();
                    if (!seen.Add(part.Uri))
                        continue;
                    // Part URIs begin with '/', so plain concatenation joins them: C:\out plus
                    // /word/document.xml gives C:\out\word\document.xml.
                    string file = dir + part.Uri.OriginalString.Replace('/', Path.DirectorySeparatorChar);
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    using (Stream src = part.GetStream(FileMode.Open, FileAccess.Read))
                    using (FileStream dst = File.Create(file))
                        src.CopyTo(dst);
                    foreach (IdPartPair child in part.Parts)
                        parts.Push(child.OpenXmlPart);
                }
            }
        }

        /// <summary>
        /// 已存盘文档中处于删除修订内的带标记图片：图片编号与其图片关系编号
        /// </summary>
        public static void GetAllDeletedImageId(Word.Document doc, List<string> ids, List<string> relIds)
        {
            // Reads the file on disk, so edits not yet saved are not seen, and a document never
            // saved returns with no entries.
            if (!File.Exists(doc.FullName))
                return;
            using (WordprocessingDocument package = WordprocessingDocument.Open(doc.FullName, false))
            {
                foreach (W.DeletedRun deleted in package.MainDocumentPart.Document.Body.Descendants<W.DeletedRun>())
                {
                    foreach (W.Drawing drawing in deleted.Descendants<W.Drawing>())
                    {
                        var docPr = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties>().FirstOrDefault();
                        var blip = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().FirstOrDefault();
                        // Only the first DocProperties and the first Blip of each drawing are
                        // used. Drawings without a description or an embedded image are skipped.
                        if (docPr == null || docPr.Description == null || blip == null || blip.Embed == null)
                            continue;
                        ImageProperty property = new ImageProperty();
                        property.Deserialize(docPr.Description.Value);
                        if (string.IsNullOrEmpty(property.Id))
                            continue;
                        // ids and relIds grow together, so entries at the same index belong to the
                        // same image.
                        ids.Add(property.Id);
                        relIds.Add(blip.Embed.Value);
                    }
                }
            }
        }

        /// <summary>
        /// 嵌入的MathType公式对象（ProgID 以 Equation 开头）
        /// </summary>
        public static bool IsFormulaInlineShape(Word.Document doc, Word.InlineShape inlineShape)
        {
            return inlineShape.Type == Word.WdInlineShapeType.wdInlineShapeEmbeddedOLEObject && inlineShape.OLEFormat != null
                && (inlineShape.OLEFormat.ProgID ?? "").StartsWith("Equation");
        }

        /// <summary>
        /// 读出图片替换文字中的标记；没有标记时以新编号写入标记
        /// </summary>
        public static void SetInlineShapeAlterText(ref Word.InlineShape inlineShape, ref ImageProperty imageProperty, ref bool changed)
        {
            imageProperty = new ImageProperty();
            string text = inlineShape.AlternativeText ?? "";
            // Deserializes only when the tag is present; a tag that yields no Id is treated like
            // no tag and replaced.
            if (text.Contains(ImageProperty.Tag))
                imageProperty.Deserialize(text);
            if (string.IsNullOrEmpty(imageProperty.Id))
            {
                imageProperty = new ImageProperty(Guid.NewGuid().ToString(), "", "", "", "", "", "", "", "", "");
                inlineShape.AlternativeText = imageProperty.Serialize();
                // Only ever set to true, so the caller must start it at false and can collect
                // changes across many shapes.
                changed = true;
            }
        }

        /// <summary>
        /// 按按钮显示进度：第i项（共n项）落在from到to之间的百分比
        /// </summary>
        public static void CalcuProgress(int i, int n, int from, int to, ref Button button)
        {
            // Integer percentage: item 3 of 8 between 10 and 90 shows 10 + 80*3/8 = 40%; n of 0
            // shows to.
            SetProgress(n == 0 ? to : from + (to - from) * i / n, ref button);
        }

        public static void CalcuProgress(int done, int total, ref Button button)
        {
            // Example: done 3 of total 8 shows 37%, since the division truncates.
            SetProgress(total == 0 ? 100 : done * 100 / total, ref button);
        }

        private static void SetProgress(int percent, ref Button button)
        {
            button.Text = percent + "%";
            // Update repaints the button at once instead of waiting for the message loop.
            button.Update();
        }

        /// <summary>
        /// 识别请求中的图片：data URI（base64）
        /// </summary>
        public static string Image_uri(string jpgPath)
        {
            // The whole file is read into memory and labelled JPEG whatever its actual content.
            return "data:image/jpeg;base64," + Convert.ToBase64String(File.ReadAllBytes(jpgPath));
        }

        /// <summary>
        /// 选区中的插入图片域（INCLUDEPICTURE）转为普通图片
        /// </summary>
        public static void DeletePictFieldInSelection(ref Button button, ref Word.Selection selection, Word.Document doc)
        {
            Word.Fields fields = selection.Range.Fields;
            // Walks backwards because Unlink replaces the field with its result and removes it
            // from the collection, which would shift later indexes.
            for (int i = fields.Count; i >= 1; i--)
            {
                if (fields[i].Type == Word.WdFieldType.wdFieldIncludePicture)
                    fields[i].Unlink();
            }
        }

        /// <summary>
        /// 删除插入公式时临时加的空格
        /// </summary>
        public static void DeleteSpaceRange(ref Word.Range range)
        {
            // Deletes only a range whose text is exactly one space; null or any other text is left
            // alone.
            if (range != null && range.Text == " ")
                range.Delete(System.Reflection.Missing.Value, System.Reflection.Missing.Value);
        }

        public static void DeleteInlineShape(ref Word.InlineShape inlineShape)
        {
            inlineShape.Delete();
        }

        /// <summary>
        /// MathML文件没有任何字符内容（或读不出）时为空
        /// </summary>
        public static bool IsEmptyMathML(string path)
        {
            try
            {
                // Root.Value joins all descendant text, so <math><mi>x</mi></math> gives x and is
                // not empty, while markup with no text is empty.
                return string.IsNullOrWhiteSpace(XDocument.Load(path).Root.Value);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // An unreadable or invalid file counts as empty.
                return true;
            }
        }

        /// <summary>
        /// 两个MathML文件的元素与文字相同（忽略空白）
        /// </summary>
        public static bool IsSameMathML(string id, string mathML1, string mathML2)
        {
            // XDocument.Load drops whitespace-only text between elements, so indentation
            // differences do not matter, but element names, attributes and text must match. Load
            // errors are not caught here.
            bool same = XNode.DeepEquals(XDocument.Load(mathML1).Root, XDocument.Load(mathML2).Root);
            if (!same)
                Logger.LogAppInfo(string.Format("公式[{0}]的显示图与公式数据不一致", id));
            return same;
        }
    }
}
