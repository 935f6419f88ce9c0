/*
 * Runs the Word add-in inside a real Word application. WordAddInFixture creates Word, adds a blank
 * document, builds the add-in and its ribbon, reads the ribbon XML and then calls Startup;
 * WordAddInTests takes it through its constructor. The tests check the plugin list loaded at
 * start, the ribbon XML built from the plugin menus, and the delivery of Word's document events to
 * plugin event handlers. Two workflow paths are also covered: a job passed on the command line to
 * a separate host process, and the upload button submitting an article to a local HTTP server.
 * Test documents are written as new .docx packages through the Open XML SDK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using BrabeDex.Common;
using BrabeDex.Main;
using BrabeDex.Plugin.Core;
using BrabeDex.Plugin.Machine;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using Newtonsoft.Json.Linq;
using Microsoft.Office.Tools;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    /// <summary>A ribbon control as the ribbon hands it to the callbacks: only its id.</summary>
    internal class RibbonControl : Microsoft.Office.Core.IRibbonControl
    {
        public RibbonControl(string id) { Id = id; }
        public string Id { get; private set; }
    }

    /// <summary>Word starting the add-in once: a blank document, the ribbon object and its XML, then Startup.</summary>
    public class WordAddInFixture
    {
        public readonly Word.Application Word = new Word.Application();
        public readonly ThisAddIn AddIn;
        public readonly Ribbon Ribbon;
        public readonly string CustomUI;

        public WordAddInFixture()
        {
            // A blank document is added before the add-in is created, so Word already has an open
            // document when Startup runs.
            Word.Documents.Add();
            AddIn = new ThisAddIn(Word, new CustomTaskPaneCollection());
            Ribbon = (Ribbon)AddIn.CreateRibbonExtensibilityObject();
            // The ribbon XML is read once for the Word document ribbon id and kept for the UI
            // test.
            CustomUI = Ribbon.GetCustomUI("Microsoft.Word.Document");
            AddIn.ThisAddIn_Startup(AddIn, EventArgs.Empty);
        }
    }

    /// <summary>The add-in's start, its ribbon, Word's events and the workflow job.</summary>
    [Collection("Word add-in")]
    public class WordAddInTests
    {
        /// <summary>
        /// The Office 2006 custom UI namespace, needed to match the tab, group and button elements
        /// by name.
        /// </summary>
        private static readonly XNamespace C = "http://schemas.microsoft.com/office/2006/01/customui";
        private static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
        private readonly WordAddInFixture _word;

        public WordAddInTests(WordAddInFixture word)
        {
            _word = word;
        }

        internal static string NewDocx(string dir, string text)
        {
            // The file name is always article.docx, so each call needs its own folder. The event
            // test expects this name.
            string path = Path.Combine(dir, "article.docx");
            using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                // The body is one paragraph holding a single run of text.
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text(text)))));
            }
            return path;
        }

        [Fact]
        public void Startup_LoadsTheListedPlugins_AndAMissingLibraryFailsRegister()
        {
            string list = Path.Combine(BaseDir, "BrabeDex.Main.Plugin.xml");
            var listed = XDocument.Load(list).Root.Elements("Plugin").Select(e => e.Value).ToList();
            // The loaded plugin assemblies, by file name, must match the XML list in the same
            // order.
            Assert.Equal(listed, PluginManager.pluginList.Select(p => Path.GetFileName(p.GetType().Assembly.Location)).ToList());
            Assert.Contains(PluginRibbonContainer.Instance.Ribbons, r => r is MachinePluginRibbon);

            // The shipped list is kept and written back in finally, so a failed assertion still
            // leaves the file intact for other tests.
            string shipped = File.ReadAllText(list);
            try
            {
                File.WriteAllText(list, "<Plugins><Plugin>BrabeDex.Plugin.Missing.dll</Plugin></Plugins>");
                // Register returns false when the list names a library that does not exist.
                Assert.False(PluginManager.Register(new PluginApplication(_word.Word, new CustomTaskPaneCollection())));
            }
            finally
            {
                File.WriteAllText(list, shipped);
            }
        }

        [Fact]
        public void CustomUI_HoldsThePluginTabs_WithTheRibbonCallbacks_AndGroupsSortedByIndex()
        {
            XElement ui = XElement.Parse(_word.CustomUI);
            XElement menu = XElement.Parse(new MachinePluginMenu().InitMenu());
            foreach (XElement tab in menu.Descendants(C + "tab"))
            {
                // Each tab of the plugin menu appears in the built UI as a tab whose idQ is its id
                // prefixed with "x:".
                XElement built = ui.Descendants(C + "tab").Single(t => (string)t.Attribute("idQ") == "x:" + (string)tab.Attribute("id"));
                // Indexes are read as doubles, so they sort as numbers: 2, 10 and 2.5 sort as 2,
                // 2.5, 10.
                var index = tab.Elements(C + "group").ToDictionary(g => (string)g.Attribute("id"), g => (double)g.Attribute("index"));
                // Only this menu's groups are kept, so groups that other plugins add to the same
                // tab do not affect the order check.
                var groups = built.Elements(C + "group").Select(g => (string)g.Attribute("id")).Where(index.ContainsKey).ToList();
                Assert.Equal(index.OrderBy(g => g.Value).Select(g => g.Key), groups);
            }
            XElement button = ui.Descendants(C + "button").Single(b => (string)b.Attribute("id") == "MachineUpLoadToServer");
            Assert.Equal("OnClickButton", (string)button.Attribute("onAction"));
            Assert.Equal("GetVisible", (string)button.Attribute("getVisible"));
            Assert.Equal("GetEnabled", (string)button.Attribute("getEnabled"));
            // The built button carries no index attribute.
            Assert.Null(button.Attribute("index"));
            // Every callback named in the XML must be a method of the add-in's ribbon class.
            var callbacks = ui.DescendantsAndSelf().Attributes()
                .Where(a => a.Name.LocalName.StartsWith("get") || new[] { "onAction", "onLoad", "loadImage" }.Contains(a.Name.LocalName))
                .Select(a => a.Value).Distinct();
            // GetMethod looks up a public method by this exact name, so a misspelled callback
            // fails the test.
            Assert.All(callbacks, name => Assert.NotNull(typeof(Ribbon).GetMethod(name)));
        }

        private class SpyEvent : PluginEvent
        {
            public readonly List<string> Seen = new List<string>();
            public SpyEvent(IPlugin plugIn) : base(plugIn) { }
            /// <summary>
            /// Each override records the event with the document's name and returns true.
            /// </summary>
            public override bool DocumentOpen(Word.Document document) { Seen.Add("open " + document.Name); return true; }
            public override bool DocumentBeforeSave(Word.Document document, ref bool saveAsUI, ref bool cancel) { Seen.Add("save " + document.Name); return true; }
            public override bool DocumentBeforeClose(Word.Document document, ref bool cancel) { Seen.Add("close " + document.Name); return true; }
        }

        private class SpyPlugin : BrabeDex.Plugin.Core.Plugin
        {
            /// <summary>
            /// One SpyEvent is created on first use and kept in _event, so the test later reads the
            /// same instance Word's events were sent to.
            /// </summary>
            public override IPluginEvent GetEvent() { return _event ?? (_event = new SpyEvent(this)); }
        }

        [Fact]
        public void WordEvents_ReachEachPluginEvent()
        {
            var spy = new SpyPlugin();
            // Registered before the document opens so that the open event reaches it.
            PluginEventContainer.Add(spy);
            object path = NewDocx(LibraryTests.NewFolder(), "正文"), m = Type.Missing, save = Word.WdSaveOptions.wdDoNotSaveChanges;
            // The interop Open method takes every optional argument by ref, hence Type.Missing in
            // each slot.
            Word.Document doc = _word.Word.Documents.Open(ref path, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            doc.Save();
            // wdDoNotSaveChanges closes the document without a save prompt.
            doc.Close(ref save, ref m, ref m);
            Assert.Equal(new[] { "open article.docx", "save article.docx", "close article.docx" }, ((SpyEvent)spy.GetEvent()).Seen);
        }

        [Fact]
        public void WorkflowJobOnTheCommandLine_OpensTheArticle_AndSavingTheUntitledDocumentIsRefused()
        {
            string home = LibraryTests.NewFolder();
            string article = NewDocx(home, "工作流稿件");
            string job = "{'logonurl':'http://127.0.0.1:1/','articlesavepath':'" + article + "','articleid':'A1','uuid':'U1'}";
            // The add-in runs in a separate WordHost.exe under mono. It gets the job JSON as an
            // argument, clicks FileSaveAll and quits. The logon URL points at port 1 on loopback.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(BaseDir, "WordHost.exe") + "\" \"" + job + "\" --click FileSaveAll --quit")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = BaseDir
            };
            // HOME is a new folder, so a save of the untitled document would land where the last
            // assertion looks.
            start.EnvironmentVariables["HOME"] = home;
            string output;
            using (Process host = Process.Start(start))
            {
                // The output is read to the end before waiting, so a full pipe cannot stall the
                // child process.
                output = host.StandardOutput.ReadToEnd();
                Assert.True(host.WaitForExit(60000));
            }
            // Word starts on "文档1"; the job opens the article; "save all" must not write the untitled document.
            Assert.Contains("活动文档: " + article, output);
            Assert.False(File.Exists(Path.Combine(home, "文档1.docx")));
        }

        [Fact]
        public void UploadButton_LetsTheUserPickAJournal_AndSubmitsTheWorkflowArticle()
        {
            var server = ButtonGateTests.StartServer(20, "secret");
            server.Magazines.AddRange(new[] { "J1:期刊一", "J2:期刊二" });
            var answered = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, which keeps running while
            // a modal form is shown.
            var timer = new Timer { Interval = 200 };
            // Answers the modal forms: picks the first journal in the picker, then closes the result message.
            timer.Tick += (s, e) =>
            {
                // The last open modal form in the list is taken as the one to answer.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (form is Magazine)
                {
                    // Index 1 selects the journal the assertions expect, J1.
                    form.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
                    form.Controls.OfType<Button>().Single(b => b.Text == "确认").PerformClick();
                    answered.Add("期刊一");
                }
                else if (form != null)
                {
                    // Records the text of the form's grandchild controls, joined with spaces and
                    // trimmed.
                    answered.Add(string.Join(" ", form.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => c.Controls.Cast<System.Windows.Forms.Control>()).Select(c => c.Text)).Trim());
                    form.Close();
                }
            };
            try
            {
                // The token is cleared both before and after, so no token stored by another test
                // carries over.
                FileSetting.SetSetting("UserLogin", "AuthToken", "");
                string article = NewDocx(LibraryTests.NewFolder(), "工作流稿件正文");
                var machine = PluginRibbonContainer.Instance.Ribbons.OfType<MachinePluginRibbon>().Single();
                // The job JSON gives the workflow article with id A7, which the submission must
                // carry.
                machine.OPenDocument("{'articlesavepath':'" + article + "','articleid':'A7','uuid':'U7'}");
                timer.Start();
                // Called directly with the button's id, as the ribbon would call it.
                _word.Ribbon.OnClickButton(new RibbonControl("MachineUpLoadToServer"));
            }
            finally
            {
                timer.Dispose();
                server.Stop();
                FileSetting.SetSetting("UserLogin", "AuthToken", "");
            }
            // Exactly one submission must reach the server.
            JObject submitted = Assert.Single(server.Submissions);
            Assert.Equal("J1", (string)submitted["magazineId"]);
            Assert.Equal("A7", (string)submitted["articleId"]);
            Assert.Equal(new[] { "期刊一", "稿件已提交。" }, answered);
        }
    }
}
