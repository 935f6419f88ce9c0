// Stand-in for Word (Microsoft.Office.Interop.Word): a document's content controls kept in its .docx as w:sdt (id, tag, alias = Title).
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        /// <summary>Reads the w:sdt of the paragraphs when the .docx is opened, keeping their ids.</summary>
        internal void LoadControls(string path)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Open(path, false))
            {
                int position = 0;
                foreach (W.Paragraph paragraph in package.MainDocumentPart.Document.Body.Elements<W.Paragraph>())
                {
                    foreach (OpenXmlElement e in paragraph.Descendants())
                    {
                        if (e is W.Text)
                            position += e.InnerText.Length;
                        else if (e is W.Drawing || e is W.EmbeddedObject)
                            position++;
                        W.SdtProperties pr = e is W.SdtRun ? e.GetFirstChild<W.SdtProperties>() : null;
                        if (pr == null || pr.GetFirstChild<W.SdtId>() == null)
                            continue;
                        NextControlId = pr.GetFirstChild<W.SdtId>().Val;
                        var control = new ContentControl(this, position, position + e.GetFirstChild<W.SdtContentRun>().InnerText.Length);
                        control.Tag = pr.GetFirstChild<W.Tag>()?.Val;
                        control.Title = pr.GetFirstChild<W.SdtAlias>()?.Val;
                        Controls.Add(control);
                    }
                    position++;
                }
                NextControlId = Controls.Select(c => int.Parse(c.ID) + 1).Concat(new[] { 1000 }).Max();
            }
        }

        /// <summary>Wraps the text of each control (within one paragraph without pictures) in a w:sdt of the body Save writes.</summary>
        internal void SaveControls(W.Body body)
        {
            int start = 0;
            foreach (W.Paragraph paragraph in body.Elements<W.Paragraph>())
            {
                int end = start + paragraph.InnerText.Length;
                var inside = Controls.Where(c => c.Start >= start && c.End <= end && c.End > c.Start).OrderBy(c => c.Start).ThenByDescending(c => c.End).ToList();
                if (inside.Count > 0 && !paragraph.Descendants<W.Drawing>().Any() && !paragraph.Descendants<W.EmbeddedObject>().Any())
                {
                    string text = paragraph.InnerText;
                    paragraph.RemoveAllChildren<W.Run>();
                    Wrap(paragraph, text, start, start, end, inside);
                }
                start = end + 1;
            }
        }

        // [from, to) of the paragraph's text into parent: plain runs, and a w:sdt for each control lying in it (nested ones inside it)
        private static void Wrap(OpenXmlElement parent, string text, int offset, int from, int to, List<ContentControl> controls)
        {
            while (from < to)
            {
                ContentControl c = controls.FirstOrDefault(x => x.Start >= from && x.End <= to);
                int stop = c == null ? to : c.Start;
                if (stop > from)
                    parent.AppendChild(new W.Run(new W.Text(text.Substring(from - offset, stop - from)) { Space = SpaceProcessingModeValues.Preserve }));
                if (c == null)
                    return;
                controls.Remove(c);
                var content = new W.SdtContentRun();
                parent.AppendChild(new W.SdtRun(new W.SdtProperties(new W.SdtAlias { Val = c.Title ?? "" }, new W.Tag { Val = c.Tag ?? "" }, new W.SdtId { Val = int.Parse(c.ID) }), content));
                Wrap(content, text, offset, c.Start, c.End, controls);
                from = c.End;
            }
        }
    }
}
