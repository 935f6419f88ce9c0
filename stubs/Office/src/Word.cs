// Stand-in for Word (Microsoft.Office.Interop.Word): a plain document model whose documents open from and save to .docx files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public enum WdStatistic
    {
        wdStatisticWords = 0,
        wdStatisticLines = 1,
        wdStatisticPages = 2,
        wdStatisticCharacters = 3,
        wdStatisticParagraphs = 4,
        wdStatisticCharactersWithSpaces = 5
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0,
        wdSaveChanges = -1,
        wdPromptToSaveChanges = -2
    }

    public enum WdOriginalFormat
    {
        wdWordDocument = 0,
        wdOriginalDocumentFormat = 1,
        wdPromptUser = 2
    }

    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyRevisions = 0,
        wdAllowOnlyComments = 1,
        wdAllowOnlyFormFields = 2,
        wdAllowOnlyReading = 3
    }

    public class Options
    {
        /// <summary>Minutes between automatic saves; the stand-in does not save on its own.</summary>
        public int SaveInterval { get; set; } = 10;
    }

    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_WindowDeactivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_QuitEventHandler();

    /// <summary>Word's Quit event shares its name with Quit(); as in Word, it is reached through this interface.</summary>
    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_QuitEventHandler Quit;
    }

    public partial class Application : ApplicationEvents4_Event
    {
        private Document _active;
        private int _untitled;

        public Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; private set; }
        public Options Options { get; } = new Options();
        /// <summary>
        /// ScreenUpdating is only stored and nothing is drawn in this stub, so turning it off has
        /// no effect. Word stops redrawing its window when it is off.
        /// </summary>
        public bool ScreenUpdating { get; set; } = true;
        /// <summary>
        /// These are fixed strings, whatever machine runs this stub. Word reports its installed
        /// name, version and build.
        /// </summary>
        public string Name { get { return "Microsoft Word"; } }
        public string Version { get { return "16.0"; } }
        public string Build { get { return "16.0.0.0"; } }

        public Document ActiveDocument
        {
            get
            {
                if (_active == null)
                    throw new COMException("命令失败：没有打开的文档。");
                return _active;
            }
        }

        public Window ActiveWindow { get { return ActiveDocument.ActiveWindow; } }

        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        public event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;
        private event ApplicationEvents4_QuitEventHandler _quit;
        event ApplicationEvents4_QuitEventHandler ApplicationEvents4_Event.Quit { add { _quit += value; } remove { _quit -= value; } }

        /// <summary>
        /// This does nothing here, while Word brings its window to the foreground.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>Closes every document and raises Quit; the host ends when it sees Quit.</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (Document doc in Documents.Cast<Document>().ToList())
            {
                doc.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
            }
            _quit?.Invoke();
        }

        internal string NextUntitledName()
        {
            return "文档" + (++_untitled);
        }

        internal void OnOpened(Document doc, bool isNew)
        {
            // A new document raises no event in this stub, while Word raises its NewDocument
            // event, which this class does not declare. In both cases the document still becomes
            // active.
            if (!isNew)
                DocumentOpen?.Invoke(doc);
            SetActive(doc);
        }

        internal void SetActive(Document doc)
        {
            if (_active == doc)
                return;
            Document old = _active;
            _active = doc;
            if (old != null && Documents.Contains(old))
                WindowDeactivate?.Invoke(old, old.ActiveWindow);
            DocumentChange?.Invoke();
            if (doc != null)
                WindowActivate?.Invoke(doc, doc.ActiveWindow);
        }

        internal bool OnBeforeSave(Document doc, ref bool saveAsUI)
        {
            bool cancel = false;
            DocumentBeforeSave?.Invoke(doc, ref saveAsUI, ref cancel);
            return cancel;
        }

        internal bool OnBeforeClose(Document doc)
        {
            bool cancel = false;
            DocumentBeforeClose?.Invoke(doc, ref cancel);
            return cancel;
        }
    }

    public class Documents : IEnumerable
    {
        private readonly Application _app;
        private readonly List<Document> _docs = new List<Document>();

        internal Documents(Application app)
        {
            _app = app;
        }

        public int Count { get { return _docs.Count; } }

        /// <summary>A new untitled document, as Word makes at start ("文档1").</summary>
        public Document Add()
        {
            var doc = new Document(_app, _app.NextUntitledName(), new List<string> { "" }, false);
            _docs.Add(doc);
            _app.OnOpened(doc, true);
            return doc;
        }

        /// <summary>Opens a .docx (Word's 16 optional arguments; FileName, ReadOnly and Visible are read).</summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = Path.GetFullPath((string)FileName);
            Document doc = _docs.FirstOrDefault(d => string.Equals(d.FullName, path, StringComparison.OrdinalIgnoreCase));
            if (doc == null)
            {
                if (!File.Exists(path))
                    throw new COMException("找不到文件：" + path);
                var paragraphs = new List<string>();
                // Only Open XML packages load here: the Open XML SDK throws on other files, such
                // as .doc or .rtf, which Word converts on open. The password arguments are not
                // used.
                using (WordprocessingDocument package = WordprocessingDocument.Open(path, false))
                {
                    W.Body body = package.MainDocumentPart.Document.Body;
                    // Only the text of paragraphs that sit directly in the body enters the model,
                    // so table text and all formatting are left out. Word loads the whole
                    // document.
                    paragraphs.AddRange(body.Elements<W.Paragraph>().Select(p => p.InnerText));
                }
                bool readOnly = (ReadOnly is bool && (bool)ReadOnly) || new FileInfo(path).IsReadOnly;
                doc = new Document(_app, path, paragraphs, readOnly);
                doc.LoadShapes(path);
                doc.LoadXmlParts(path);
                doc.LoadControls(path);
                _docs.Add(doc);
                _app.OnOpened(doc, false);
            }
            else
            {
                _app.SetActive(doc);
            }
            return doc;
        }

        internal bool Contains(Document doc)
        {
            return _docs.Contains(doc);
        }

        internal void Remove(Document doc)
        {
            _docs.Remove(doc);
            _app.SetActive(_docs.LastOrDefault());
        }

        public IEnumerator GetEnumerator()
        {
            return _docs.ToList().GetEnumerator();
        }
    }

    public partial class Document
    {
        private readonly Application _app;
        internal List<string> Paragraphs;

        internal Document(Application app, string fullName, List<string> paragraphs, bool readOnly)
        {
            _app = app;
            FullName = fullName;
            Paragraphs = paragraphs;
            ReadOnly = readOnly;
            Saved = true;
            ActiveWindow = new Window(this);
        }

        /// <summary>The full path, or the bare name ("文档1") of a document never saved.</summary>
        public string FullName { get; private set; }
        public string Name { get { return System.IO.Path.GetFileName(FullName); } }
        public string Path { get { return System.IO.Path.GetDirectoryName(FullName) ?? ""; } }
        public bool ReadOnly { get; private set; }
        public bool Saved { get; set; }
        public Window ActiveWindow { get; private set; }

        /// <summary>The whole text, paragraphs ending in "\r" as in Word.</summary>
        public Range Content { get { return new Range(this); } }

        /// <summary>The stand-in keeps no undo list.</summary>
        public void UndoClear()
        {
        }

        /// <summary>
        /// Raises DocumentBeforeSave, then writes the .docx. A document never saved goes to My Documents under its name,
        /// as Word's save-as dialog proposes.
        /// </summary>
        public void Save()
        {
            bool untitled = string.IsNullOrEmpty(Path);
            bool saveAsUI = untitled;
            if (_app.OnBeforeSave(this, ref saveAsUI))
                return;
            if (untitled)
                FullName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Name + ".docx");
            if (ReadOnly)
                throw new COMException("命令失败：文档为只读。");
            if (!File.Exists(FullName) || !Saved)
            {
                using (WordprocessingDocument package = File.Exists(FullName)
                    ? WordprocessingDocument.Open(FullName, true)
                    : WordprocessingDocument.Create(FullName, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                {
                    MainDocumentPart main = package.MainDocumentPart ?? package.AddMainDocumentPart();
                    main.Document = new W.Document(BuildBody(main));
                    SaveControls(main.Document.Body);
                    SaveXmlParts(main);
                    main.Document.Save();
                }
            }
            Saved = true;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (_app.OnBeforeClose(this))
                return;
            // Any other value, including wdPromptToSaveChanges or a missing argument, closes the
            // document without saving or asking. In those cases Word prompts the user when the
            // document has unsaved changes.
            if (SaveChanges is WdSaveOptions && (WdSaveOptions)SaveChanges == WdSaveOptions.wdSaveChanges && !Saved)
                Save();
            _app.Documents.Remove(this);
        }

        /// <summary>Words count each CJK character and each other run of letters/digits.</summary>
        public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
        {
            string text = string.Join("\r", Paragraphs);
            switch (Statistic)
            {
                case WdStatistic.wdStatisticWords:
                    return Regex.Matches(text, @"[\u3400-\u9fff\uf900-\ufaff]|[^\s\u3400-\u9fff\uf900-\ufaff\p{P}]+").Count;
                default:
                    // Only the word count is supported, and this stub throws NotSupportedException
                    // for every other statistic. Word computes every statistic in WdStatistic.
                    throw new NotSupportedException(Statistic.ToString());
            }
        }
    }

    public class Window
    {
        internal Window(Document doc)
        {
            Document = doc;
        }

        public Document Document { get; private set; }
    }

    /// <summary>Passed to the selection events; the stand-in raises none of them.</summary>
    public partial class Selection
    {
    }
}
