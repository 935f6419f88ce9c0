// Stand-in for Word's ranges, selection, content controls, highlighting, protection and custom XML parts: positions count characters of Document.Content (paragraphs end in "\r"); a page holds 40 paragraphs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
    public enum WdStoryType
    {
        wdMainTextStory = 1,
        wdFootnotesStory = 2,
        wdEndnotesStory = 3
    }

    public enum WdColorIndex
    {
        wdAuto = 0,
        wdNoHighlight = 0,
        wdYellow = 7
    }

    public enum WdInformation
    {
        wdActiveEndAdjustedPageNumber = 1,
        wdActiveEndPageNumber = 3,
        wdFirstCharacterLineNumber = 10
    }

    public enum WdContentControlType
    {
        wdContentControlRichText = 0
    }

    /// <summary>A stretch of the text that moves with edits made before or inside it.</summary>
    public class Anchor
    {
        internal int Start;
        internal int End;

        internal void Shift(int a, int b, int length)
        {
            int delta = length - (b - a);
            Start = Start < a ? Start : (Start >= b ? Start + delta : a);
            End = End <= a ? End : (End >= b ? End + delta : a + length);
        }
    }

    internal class FormatSpan : Anchor
    {
        internal string Key;
        internal int Value;
    }

    public partial class Application
    {
        private Selection _selection;

        /// <summary>The selection in the active document (an empty one at its start until something is selected).</summary>
        public Selection Selection
        {
            get
            {
                // Switching to another document gives an empty selection at position 0 each time,
                // so a document's earlier selection is lost. Word keeps each window's selection as
                // the user left it.
                if (_selection == null || _selection.Document != ActiveDocument)
                    _selection = new Selection(ActiveDocument, 0, 0);
                return _selection;
            }
        }

        /// <summary>Selects [start, end); a selection that moves into a content control raises the document's ContentControlOnEnter.</summary>
        internal void Select(Document doc, int start, int end)
        {
            SetActive(doc);
            ContentControl before = _selection == null || _selection.Document != doc ? null : doc.ControlAt(_selection.Start);
            _selection = new Selection(doc, start, end);
            ContentControl entered = doc.ControlAt(start);
            if (entered != null && entered != before)
                doc.OnContentControlEnter(entered);
        }
    }

    public delegate void DocumentEvents2_ContentControlOnEnterEventHandler(ContentControl ContentControl);

    public partial class Document
    {
        public event DocumentEvents2_ContentControlOnEnterEventHandler ContentControlOnEnter;

        internal ContentControl ControlAt(int position)
        {
            return Controls.FirstOrDefault(c => c.Start <= position && position < c.End);
        }

        internal void OnContentControlEnter(ContentControl control)
        {
            ContentControlOnEnter?.Invoke(control);
        }

        internal readonly List<ContentControl> Controls = new List<ContentControl>();
        internal List<FormatSpan> Formats = new List<FormatSpan>();
        internal readonly List<CustomXMLPart> XmlParts = new List<CustomXMLPart>();
        internal int NextControlId = 1000;
        private WdProtectionType _protection = WdProtectionType.wdNoProtection;

        public Application Application { get { return _app; } }
        public WdProtectionType ProtectionType { get { return _protection; } }
        public ContentControls ContentControls { get { return new ContentControls(this); } }
        public CustomXMLParts CustomXMLParts { get { return new CustomXMLParts(this, XmlParts); } }

        internal string Text { get { return string.Join("\r", Paragraphs) + "\r"; } }

        public Range Range(ref object Start, ref object End)
        {
            return new Range(this, Convert.ToInt32(Start), Convert.ToInt32(End));
        }

        public void Protect(WdProtectionType Type)
        {
            // This only records the protection type. Range.Text and the formatting setters still
            // change a protected document, whereas Word refuses edits that the protection does not
            // allow.
            _protection = Type;
        }

        public void Unprotect()
        {
            _protection = WdProtectionType.wdNoProtection;
        }

        /// <summary>Replaces the characters [start, end) and moves controls and formatting behind the edit.</summary>
        internal void Replace(int start, int end, string value)
        {
            value = value ?? "";
            string text = Text;
            string result = text.Substring(0, start) + value + text.Substring(end);
            Paragraphs = (result.EndsWith("\r") ? result.Substring(0, result.Length - 1) : result).Split('\r').ToList();
            foreach (Anchor a in Controls.Cast<Anchor>().Concat(Formats).Concat(InlineShapeList))
                a.Shift(start, end, value.Length);
            InlineShapeList.RemoveAll(s => s.End <= s.Start);
            Saved = false;
        }

        internal void SetFormat(string key, int start, int end, int value)
        {
            var keep = new List<FormatSpan>();
            foreach (FormatSpan f in Formats)
            {
                if (f.Key != key || f.End <= start || f.Start >= end)
                {
                    keep.Add(f);
                    continue;
                }
                if (f.Start < start)
                    keep.Add(new FormatSpan { Start = f.Start, End = start, Key = key, Value = f.Value });
                if (f.End > end)
                    keep.Add(new FormatSpan { Start = end, End = f.End, Key = key, Value = f.Value });
            }
            if (value != 0)
                keep.Add(new FormatSpan { Start = start, End = end, Key = key, Value = value });
            Formats = keep;
        }

        internal int GetFormat(string key, int position)
        {
            FormatSpan span = Formats.LastOrDefault(f => f.Key == key && f.Start <= position && position < f.End);
            return span == null ? 0 : span.Value;
        }
    }

    public partial class Range
    {
        private readonly Document _doc;

        internal Range(Document doc) : this(doc, 0, doc.Text.Length)
        {
        }

        internal Range(Document doc, int start, int end)
        {
            _doc = doc;
            int length = doc.Text.Length;
            Start = Math.Max(0, Math.Min(start, length));
            End = Math.Max(Start, Math.Min(end, length));
        }

        internal Document Document { get { return _doc; } }
        public int Start { get; set; }
        public int End { get; set; }
        public WdStoryType StoryType { get { return WdStoryType.wdMainTextStory; } }
        public Font Font { get { return new Font(this); } }

        public string Text
        {
            get { return _doc.Text.Substring(Start, End - Start); }
            set
            {
                _doc.Replace(Start, End, value);
                End = Start + (value ?? "").Length;
            }
        }

        public WdColorIndex HighlightColorIndex
        {
            // The value is read at Start only, so a range with mixed highlighting reports its
            // first character's color. Word returns wdUndefined for such a range.
            get { return (WdColorIndex)_doc.GetFormat("highlight", Start); }
            set { _doc.SetFormat("highlight", Start, End, (int)value); }
        }

        public void Select()
        {
            _doc.Application.Select(_doc, Start, End);
        }

        /// <summary>Page numbers and line numbers, with one line per paragraph and 40 lines to a page.</summary>
        public object get_Information(WdInformation Type)
        {
            int position = Type == WdInformation.wdFirstCharacterLineNumber ? Start : Math.Max(Start, End - 1);
            int paragraph = _doc.Text.Substring(0, position).Count(c => c == '\r');
            // Take an empty range at a position with 85 "\r" characters before it. Its line is 85
            // % 40 + 1 = 6 and its page is 85 / 40 + 1 = 3. Word takes both values from its real
            // layout, so they agree only when every paragraph fills one line and 40 lines fill a
            // page.
            return Type == WdInformation.wdFirstCharacterLineNumber ? paragraph % 40 + 1 : paragraph / 40 + 1;
        }
    }

    public partial class Font
    {
        private readonly Range _range;

        internal Font(Range range)
        {
            _range = range;
        }

        public WdColorIndex ColorIndex
        {
            // As with highlighting, the first character decides here, while Word returns
            // wdUndefined for a range with mixed colors.
            get { return (WdColorIndex)_range.Document.GetFormat("color", _range.Start); }
            set { _range.Document.SetFormat("color", _range.Start, _range.End, (int)value); }
        }
    }

    public partial class Selection
    {
        internal Selection(Document doc, int start, int end)
        {
            Document = doc;
            Start = start;
            End = end;
        }

        internal Document Document { get; private set; }
        internal int Start { get; private set; }
        internal int End { get; private set; }
        public Range Range { get { return new Range(Document, Start, End); } }
    }

    public class ContentControl : Anchor
    {
        private readonly Document _doc;
        private bool _deleted;

        internal ContentControl(Document doc, int start, int end)
        {
            _doc = doc;
            Start = start;
            End = end;
            ID = (doc.NextControlId++).ToString();
        }

        public string ID { get; private set; }
        public string Title { get; set; }
        public string Tag { get; set; }

        /// <summary>The text inside the control; a deleted control throws as Word does.</summary>
        public Range Range
        {
            get
            {
                if (_deleted)
                    throw new COMException("请求的对象已被删除。");
                return new Range(_doc, Start, End);
            }
        }

        /// <summary>Removes the control; its text stays unless DeleteContents is true.</summary>
        public void Delete(bool DeleteContents = false)
        {
            if (_deleted)
                throw new COMException("请求的对象已被删除。");
            _doc.Controls.Remove(this);
            _deleted = true;
            if (DeleteContents)
                _doc.Replace(Start, End, "");
        }
    }

    public class ContentControls : IEnumerable
    {
        private readonly Document _doc;

        internal ContentControls(Document doc)
        {
            _doc = doc;
        }

        public int Count { get { return _doc.Controls.Count; } }

        /// <summary>Wraps the range in a new control.</summary>
        public ContentControl Add(WdContentControlType Type, ref object Range)
        {
            Range range = (Range)Range;
            // The Type argument is ignored, so every control is rich text whatever kind is asked
            // for. Word creates the requested kind.
            var control = new ContentControl(_doc, range.Start, range.End);
            _doc.Controls.Add(control);
            _doc.Saved = false;
            return control;
        }

        /// <summary>In document order.</summary>
        public IEnumerator GetEnumerator()
        {
            return _doc.Controls.OrderBy(c => c.Start).ToList().GetEnumerator();
        }
    }

    public class CustomXMLPart
    {
        private readonly Document _doc;
        private readonly XmlDocument _xml = new XmlDocument();

        internal CustomXMLPart(Document doc, string xml)
        {
            _doc = doc;
            _xml.LoadXml(xml);
        }

        public string XML { get { return _xml.OuterXml; } }
        internal string NamespaceURI { get { return _xml.DocumentElement.NamespaceURI; } }
        public string RootName { get { return _xml.DocumentElement.LocalName; } }

        public void Delete()
        {
            _doc.XmlParts.Remove(this);
            _doc.Saved = false;
        }
    }

    public class CustomXMLParts : IEnumerable
    {
        private readonly Document _doc;
        private readonly List<CustomXMLPart> _parts;

        internal CustomXMLParts(Document doc, List<CustomXMLPart> parts)
        {
            _doc = doc;
            _parts = parts;
        }

        public int Count { get { return _parts.Count; } }

        /// <summary>1-based, as in Word.</summary>
        public CustomXMLPart this[object index] { get { return _parts[Convert.ToInt32(index) - 1]; } }

        public CustomXMLPart Add(string XML)
        {
            // Malformed XML throws XmlException from LoadXml here, instead of the COMException
            // that Word raises.
            var part = new CustomXMLPart(_doc, XML);
            _doc.XmlParts.Add(part);
            _doc.Saved = false;
            return part;
        }

        public CustomXMLParts SelectByNamespace(string NamespaceURI)
        {
            return new CustomXMLParts(_doc, _parts.Where(p => p.NamespaceURI == NamespaceURI).ToList());
        }

        public IEnumerator GetEnumerator()
        {
            return _parts.ToList().GetEnumerator();
        }
    }
}
