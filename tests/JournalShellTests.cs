/*
 * Drives the journal plug-in inside the Word instance shared by the "Word add-in" collection
 * fixture. It checks the ribbon XML the plug-in merges, the settings dialog's save and reload, the
 * backup dialog opened from it, the errata pane with clear-mark, and the document events that
 * press toggles and remove panes. Each test instance gives the static plug-in name a fresh value,
 * so its settings land in their own folder. Dispose deletes that folder and puts the old name
 * back. Modal dialogs are answered by a Windows Forms timer, whose ticks keep firing inside a
 * dialog's own message loop, so a blocking ShowDialog in the code under test can be filled in or
 * closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using BrabeDex.Plugin.Journal;
using Microsoft.Office.Tools;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    /// <summary>Journal plug-in shell: loading and menu, settings dialog, backup settings, document events.</summary>
    [Collection("Word add-in")]
    public class JournalShellTests : IDisposable
    {
        /// <summary>
        /// Namespace of the custom UI XML. Every element lookup in the loading test prefixes it,
        /// because a bare element name would match nothing in that document.
        /// </summary>
        private static readonly XNamespace C = "http://schemas.microsoft.com/office/2006/01/customui";
        private readonly WordAddInFixture _word;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the name as it was
        /// before the constructor replaces it, and Dispose can restore it for the other tests.
        /// </summary>
        private readonly string _pluginName = PluginName._pluginName;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own plug-in name and
        /// settings folder while sharing the one Word fixture.
        /// </summary>
        public JournalShellTests(WordAddInFixture word)
        {
            _word = word;
            PluginName._pluginName = "BrabeDexJournal" + Guid.NewGuid().ToString("N");   // own settings folder
        }

        public void Dispose()
        {
            // If destPath ends in a separator, GetDirectoryName would return the folder itself.
            // Trimming the separator makes it return the parent, so the whole tree holding the
            // settings is deleted. Any failure to delete is ignored.
            try { Directory.Delete(Path.GetDirectoryName(FileSetting.destPath.TrimEnd(Path.DirectorySeparatorChar)), true); } catch { }
            PluginName._pluginName = _pluginName;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all nested controls. Single throws when the name is missing or used twice,
            // and the cast throws on a control of another type, so a renamed control fails the
            // test at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void JournalPlugin_IsLoaded_AndItsGroupsMergeIntoTheWorkflowTab()
        {
            Assert.Contains(PluginManager.pluginList, p => p is JournalPlugIn);
            // Parses the ribbon XML the fixture captured and takes the one tab whose qualified id
            // is x:BrabeDexTab. Single fails if there is none or more than one, so the journal
            // groups must share that tab.
            XElement tab = XElement.Parse(_word.CustomUI).Descendants(C + "tab").Single(t => (string)t.Attribute("idQ") == "x:BrabeDexTab");
            var groups = tab.Elements(C + "group").Select(g => (string)g.Attribute("id")).ToList();
            // Assert.Equal on sequences also compares order, so groups inserted at another place
            // in the tab fail here, as do missing or extra groups.
            Assert.Equal(new[] { "JournalReviewGroup", "JournalStyleGroup", "JournalReferenceGroup", "JournalDupGroup", "JournalHistoryGroup", "JournalSettingGroup", "MachineGroup" }, groups);
            // The ribbon binds callbacks by name, so the attribute strings must match the
            // container's methods exactly, including the OnClickToggleBotton spelling that the
            // errata test calls.
            XElement toggle = tab.Descendants(C + "toggleButton").First(t => (string)t.Attribute("id") == "hstyOneClick");
            Assert.Equal("GetPressed", (string)toggle.Attribute("getPressed"));
            Assert.Equal("OnClickToggleBotton", (string)toggle.Attribute("onAction"));
        }

        [Fact]
        public void SettingForm_SavesOnOk_AndShowsTheSavedChoicesAgain()
        {
            // The stored one-click list names only an item that is gone; auto update is not stored yet.
            FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsKey, StringDefinition.proofreadItemsStr);
            // The item list holds the full default set, while the check list names a single value
            // that is not among those items.
            FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsCheckKey, "旧检查项");
            FileSetting.DeleteSystemSetting(StringDefinition.AutoUpdateKey);
            using (var form = new SettingForm())
            {
                form.Show();
                // Just showing the form has already rewritten the stored check list: the unknown
                // item was dropped and nothing remained.
                Assert.Equal("", FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsCheckKey));
                // With the auto-update key deleted, the box starts checked. Unchecking it and
                // pressing OK then stores an explicit off, which the second form must show.
                Assert.True(Find<CheckBox>(form, "cbReviewAuto").Checked);
                Find<RadioButton>(form, "radioButton3").Checked = true;        // 查重字数 50
                Find<RadioButton>(form, "rdMagazineType").Checked = true;      // 期刊稿件
                Find<TextBox>(form, "tbImageSize").Text = "600";
                // Unchecks whichever char option is checked first, so the test holds for any set
                // of defaults. First throws if no option is checked.
                CheckBox first = Find<FlowLayoutPanel>(form, "lpChars").Controls.OfType<CheckBox>().First(c => c.Checked);
                first.Checked = false;
                Find<CheckBox>(form, "cbReviewAuto").Checked = false;
                Find<Button>(form, "butOk").PerformClick();
                // The stored char choices are check-box Names joined by '|'.
                Assert.DoesNotContain(first.Name, FileSetting.GetSetting("ReviewProperty", StringDefinition.CharsCheckKey).Split('|'));
            }
            // A brand-new form reads everything back from the settings, so each assert checks the
            // round trip and not state left in the first form.
            using (var form = new SettingForm())
            {
                form.Show();
                Assert.True(Find<RadioButton>(form, "radioButton3").Checked);
                Assert.True(Find<RadioButton>(form, "rdMagazineType").Checked);
                Assert.Equal("600", Find<TextBox>(form, "tbImageSize").Text);
                Assert.False(Find<CheckBox>(form, "cbReviewAuto").Checked);
                var chars = Find<FlowLayoutPanel>(form, "lpChars").Controls.OfType<CheckBox>().ToList();
                // The stored list must equal the checked boxes in panel order, so the save writes
                // the names in the order the panel holds them.
                Assert.Equal(FileSetting.GetSetting("ReviewProperty", StringDefinition.CharsCheckKey).Split('|'), chars.Where(c => c.Checked).Select(c => c.Name));
                form.Close();
            }
        }

        [Fact]
        public void BackupSetting_OpenedFromTheSettingDialog_KeepsTheChosenFolder_WhereTheNextCheckBacksUp()
        {
            // shown stays null until the backup dialog appears. It then keeps the folder that
            // dialog offered before the timer overwrote it.
            string folder = LibraryTests.NewFolder(), shown = null;
            JournalPlugIn plugin = PluginManager.pluginList.OfType<JournalPlugIn>().Single();
            PluginRibbon._plugIn = plugin;   // another test's ribbon may have reset the shared plug-in
            // The gateway server that the licence gate talks to when the check button is pressed.
            // It is stopped in finally.
            var server = ButtonGateTests.StartServer(5, "secret");
            var timer = new Timer { Interval = 300 };
            // Chooses the folder in the backup dialog; closes the other forms.
            timer.Tick += (s, e) =>
            {
                // Takes the last visible modal form in OpenForms, which is the one opened most
                // recently and currently blocking.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // The shown check fills the backup dialog only once. The else branch excludes
                // BackupSetting, so a second backup dialog would be left open rather than closed.
                if (form is BackupSetting && shown == null)
                {
                    shown = Find<TextBox>(form, "DocPath").Text;
                    Find<TextBox>(form, "DocPath").Text = folder;
                    Find<CheckBox>(form, "isBackUp_checkBox").Checked = true;
                    // BeginInvoke posts the click so it runs after this tick returns. OK then
                    // closes the dialog from its own message loop, not from inside the timer
                    // handler.
                    form.BeginInvoke((Action)Find<Button>(form, "bt_OK").PerformClick);
                }
                else if (form != null && !(form is BackupSetting))
                    form.BeginInvoke((Action)form.Close);
            };
            try
            {
                // An open document is needed for the subject-term check at the end, which backs
                // the article up.
                Open("本文讨论细胞细胞的分裂过程。");
                timer.Start();
                using (var form = new SettingForm())
                {
                    form.Show();
                    // PerformClick does nothing for a button that cannot be selected, and controls
                    // on an unselected tab page are not visible. The page is therefore selected
                    // first.
                    Find<TabControl>(form, "tabSetup").SelectedTab = Find<TabPage>(form, "pageReviewServer");
                    Find<Button>(form, "butBackupSetting").PerformClick();
                    // Once the modal backup dialog has closed, the settings form shows the folder
                    // the timer typed in.
                    Assert.Equal(folder, Find<TextBox>(form, "tbReviewBakFile").Text);
                }
                // The default folder offered ends in Temp, backup and a separator. Backslashes are
                // normalised, so the suffix check works whichever separator the dialog used.
                Assert.EndsWith(Path.Combine("Temp", "backup") + Path.DirectorySeparatorChar, shown.Replace('\\', Path.DirectorySeparatorChar));
                // The backup choice is written to the journal config file in the settings folder.
                // Checking the backup box is stored as IsWarning "0".
                XElement config = XElement.Load(Path.Combine(FileSetting.destPath, "BrabeDex.Plugin.Journal.Config.xml"));
                Assert.Equal(folder, (string)config.Element("BackupFolderName"));
                Assert.Equal("0", (string)config.Element("IsWarning"));

                // The gate signs the user in and the licence refuses; the check then runs behind it, backing the article up first.
                PluginRibbonContainer.Instance.OnClickButton(new RibbonControl("SubjectTermCheck"));
                ((JournalPluginRibbon)plugin.GetRibbon()).OnClickButton(new RibbonControl("SubjectTermCheck"));
                // Exactly one backup file in the chosen folder shows that the check read the
                // folder saved above and backed up once.
                Assert.Single(Directory.GetFiles(folder, "article_*.docx"));
            }
            finally
            {
                // Disposing the timer stops its ticks, so it cannot close forms belonging to later
                // tests in the same Word process.
                timer.Dispose();
                server.Stop();
            }
        }

        private static string TextOf(Control c)
        {
            // Joins a control's text with that of all its nested controls, depth-first. A message
            // box's message label is therefore part of what the test searches.
            return c.Text + string.Concat(c.Controls.Cast<Control>().Select(TextOf));
        }

        private Word.Document Open(string text)
        {
            // Builds a new .docx in a fresh folder and opens it in the fixture's Word. The interop
            // call takes each of its fifteen optional arguments by reference, passed as
            // Type.Missing.
            object path = WordAddInTests.NewDocx(LibraryTests.NewFolder(), text), m = Type.Missing;
            return _word.Word.Documents.Open(ref path, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
        }

        [Fact]
        public void ErrataToggle_ListsTheWordFindings_AndClearMarkClosesItAndRemovesTheMarksOfEveryCheck()
        {
            // One namespace per check. Each serves as both the content-control tag and the custom
            // XML part namespace, and ClearMark must remove the marks of all of them.
            string[] namespaces = { "http://www.founder.com/wordDic", "http://www.founder.com/subjectTerm", "http://www.founder.com/review" };
            JournalPlugIn plugin = PluginManager.pluginList.OfType<JournalPlugIn>().Single();
            var server = ButtonGateTests.StartServer(5, "secret");
            var seen = new System.Collections.Generic.List<string>();
            var timer = new Timer { Interval = 300 };
            // Closes the message boxes; the progress form closes itself when the work is done.
            timer.Tick += (s, e) =>
            {
                // The progress form is skipped; every other visible modal form is closed as soon
                // as a tick finds it.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !(f is ProcessForm));
                if (form == null) return;
                // The full text of each closed box is kept, so the test can look for the success
                // message afterwards.
                seen.Add(TextOf(form));
                form.BeginInvoke((Action)form.Close);
            };
            try
            {
                Word.Document doc = Open("期刊稿件的正文，其中有一处错字。");
                string path = doc.FullName;
                // Each check marks a finding as the checks do: a content control tagged with its namespace, and a Review of it.
                for (int i = 0; i < namespaces.Length; i++)
                {
                    // The ranges move four characters left per namespace: 13–15, 9–11 and 5–7, so
                    // no two controls overlap. Only 13–15 covers the two-character word the errata
                    // grid is expected to list.
                    object start = 13 - 4 * i, end = 15 - 4 * i;
                    object range = doc.Range(ref start, ref end);
                    Word.ContentControl cc = doc.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText, ref range);
                    cc.Tag = namespaces[i];
                    cc.Title = "错别字";
                    // Stores a review tree in the check's namespace. Its Review id is the content
                    // control's ID and its content is the control's text, so each finding exists
                    // both on the page and in the document's XML parts.
                    Utility.SaveReviewTreeToDocx(doc, "<ReviewRoot xmlns='" + namespaces[i] + "'><Review id='" + cc.ID + "' inspectType='错别字' content='" + cc.Range.Text + "'/></ReviewRoot>", namespaces[i]);
                }
                // Saving puts the marks and XML parts into the file, whose path was taken just
                // above.
                doc.Save();
                timer.Start();
                PluginRibbonContainer.Instance.OnClickToggleBotton(new RibbonControl("CorrigendumButton"), true);
                CustomTaskPane pane = plugin.GetApplication().CesApplication.GetPane("勘误列表");
                Assert.True(pane.Visible);
                // The grid holds a single row, whose Content is the text under the first range.
                Assert.Equal(new object[] { "错字" }, Find<DataGridView>(pane.Control, "dgvSymbol").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Content"].Value));

                PluginRibbonContainer.Instance.OnClickButton(new RibbonControl("ClearMark"));
                Assert.Contains("全部清除成功。", string.Join("|", seen));
                // ClearMark also closes the errata pane, leaving the plug-in's pane field null.
                Assert.Null(plugin._CorrigendumPane);
                Word.Document cleared = _word.Word.ActiveDocument;
                // The active document after clearing is the same file that was marked.
                Assert.Equal(path, cleared.FullName);
                // Every namespace's XML parts and every content control are gone, not just those
                // of the errata check.
                Assert.All(namespaces, ns => Assert.Equal(0, cleared.CustomXMLParts.SelectByNamespace(ns).Count));
                Assert.Equal(0, cleared.ContentControls.Count);
            }
            finally
            {
                timer.Dispose();
                server.Stop();
            }
        }

        [Fact]
        public void DocumentEvents_PressTheToggleOfAVisiblePane_AndCloseRemovesThePanes()
        {
            // Closing without saving keeps Word from asking about the unsaved document.
            object m = Type.Missing, save = Word.WdSaveOptions.wdDoNotSaveChanges;
            Word.Document doc = Open("期刊稿件正文");
            PluginApplication app = PluginManager.pluginList.OfType<JournalPlugIn>().Single().GetApplication().CesApplication;
            // The control's Tag carries the toggle id whose pressed state the test expects the
            // events to change.
            CustomTaskPane pane = app.AddPane(new UserControl { Tag = "OutLineCheck" }, "大纲检查");
            pane.Visible = true;
            // Starting from false means a later true can only come from the event.
            PluginRibbon._pressedState["OutLineCheck"] = false;
            // A review announces the changed document; the journal events press the toggles of its visible panes.
            new ContentControlEvent().SendUndoRedoMessage(doc.FullName, "ReviewUndo");
            Assert.Equal(true, PluginRibbon._pressedState["OutLineCheck"]);
            doc.Close(ref save, ref m, ref m);
            // Closing the document removes the pane from the application's list.
            Assert.DoesNotContain(pane, app.Panes);
        }
    }
}
