/*
 * Drives the journal ribbon inside a running Word instance: each test opens a generated .docx,
 * clicks a ribbon control through the ribbon object, and then asserts on the content controls left
 * in the document and on the task pane the plug-in makes visible. JournalCheckTests hands the
 * abstract JournalRibbonTest an answer that closes modal forms. The base constructor arms that
 * answer, logs in and fetches the ribbon before any test body runs. The history test closes the
 * document without saving and reopens it from disk, so it expects the pane to be filled from what
 * was already written to the file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BrabeDex.Plugin.Core;
using BrabeDex.Plugin.Journal;
using BrabeDex.Plugin.Journal.UserControls.CheckPane;
using Microsoft.Office.Tools;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    /// <summary>Behind the licence check: the journal ribbon's subject-term and one-click checks, and a history toggle re-opening the saved results.</summary>
    [Collection("Word add-in")]
    public class JournalCheckTests : JournalRibbonTest
    {
        public JournalCheckTests(WordAddInFixture word) : base(word, form => form.Close())   // closes the message boxes
        {
        }

        /// <summary>
        /// Looks up the grid named dgvSymbol inside a pane's control; the subject-term tests read
        /// the first finding from its Content column.
        /// </summary>
        private static DataGridView Grid(CustomTaskPane pane)
        {
            return Find<DataGridView>(pane.Control, "dgvSymbol");
        }

        [Fact]
        public void SubjectTermCheck_MarksTheFindings_AndOpensTheSubjectTermPane()
        {
            // The sample sentence repeats one two-character term, so the check has exactly one
            // span to mark.
            Word.Document doc = Open(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "本文讨论细胞细胞的分裂过程。"));
            _ribbon.OnClickButton(new RibbonControl("SubjectTermCheck"));

            // Single fails if the check marked no span or more than one.
            Word.ContentControl cc = doc.ContentControls.Cast<Word.ContentControl>().Single();
            Assert.Equal("细胞细胞", cc.Range.Text);
            Assert.Equal("http://www.founder.com/subjectTerm", cc.Tag);
            CustomTaskPane pane = _plugin.GetApplication().CesApplication.GetPane("学术名词");
            Assert.True(pane.Visible);
            Assert.Equal("细胞细胞", Grid(pane).Rows[0].Cells["Content"].Value);
        }

        [Fact]
        public void OneClickCheck_RunsStyleWordAndSubjectChecks_AndListsAllInOnePane()
        {
            Word.Document doc = Open(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "1 引言（未闭合的括号。重复重复的字。"));
            _ribbon.OnClickButton(new RibbonControl("OneClickCheck"));

            CustomTaskPane pane = _plugin.GetApplication().CesApplication.GetPane("一键审校");
            Assert.True(pane.Visible);
            Assert.IsType<OneClickCheckCtrl>(pane.Control);
            // Each list row is flattened to "first sub-item:second sub-item", so one Contains can
            // match a finding's type and its text together.
            var rows = pane.Control.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + ":" + i.SubItems[1].Text).ToList();
            Assert.Contains("括号引号不配对:1 引言（未闭合的括号。", rows);
            Assert.Equal(2, doc.ContentControls.Count);   // 字词符号 and 学术名词 each mark the repeated word
        }

        [Fact]
        public void HistoryToggle_ReopensTheResultsSavedInTheDocument()
        {
            Word.Document doc = Open(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "本文讨论细胞细胞的分裂过程。"));
            string path = doc.FullName;
            _ribbon.OnClickButton(new RibbonControl("SubjectTermCheck"));
            // Word's COM Close takes its arguments by reference, so they are boxed into locals.
            // Closing without saving discards in-memory changes, leaving only what was written to
            // disk before the close.
            object m = Type.Missing, save = Word.WdSaveOptions.wdDoNotSaveChanges;
            doc.Close(ref save, ref m, ref m);

            Open(path);
            // The toggle is pressed with true, meaning switched on.
            _ribbon.OnClickToggleBotton(new RibbonControl("hstySubjectTerm"), true);
            CustomTaskPane pane = _plugin.GetApplication().CesApplication.GetPane("学术名词");
            Assert.True(pane.Visible);
            Assert.Equal("细胞细胞", Grid(pane).Rows[0].Cells["Content"].Value);
        }
    }

    /// <summary>Shared by the journal ribbon tests: a logged-in user at the gateway stand-in, the loaded journal plug-in and its ribbon, modal forms handed to answer.</summary>
    public abstract class JournalRibbonTest : PdfServerTest
    {
        private readonly WordAddInFixture _word;
        /// <summary>
        /// Single throws unless exactly one journal plug-in is in the shared plug-in list.
        /// </summary>
        protected readonly JournalPlugIn _plugin = PluginManager.pluginList.OfType<JournalPlugIn>().Single();
        protected readonly JournalPluginRibbon _ribbon;
        private readonly Timer _answer;

        /// <summary>
        /// The order is deliberate: the modal answer is armed before LogIn so any form raised from
        /// then on is answered, and the ribbon is fetched only after login.
        /// </summary>
        protected JournalRibbonTest(WordAddInFixture word, Action<Form> answer) : base("13800000001:secret:审校", 5)
        {
            _word = word;
            // BeginInvoke queues the answer on the form's own message loop instead of running it
            // inside the timer callback.
            _answer = OnModal(form => form.BeginInvoke(answer, form));
            LogIn();
            _ribbon = (JournalPluginRibbon)_plugin.GetRibbon();
            PluginRibbon._plugIn = _plugin;   // another test's ribbon may have reset the shared plug-in
        }

        public override void Dispose()
        {
            // Stops the answering timer before the base class cleans up.
            _answer.Dispose();
            base.Dispose();
        }

        protected Word.Document Open(string path)
        {
            object file = path, m = Type.Missing;
            // Documents.Open takes sixteen by-ref arguments; every one but the file name is
            // Type.Missing, so Word uses its defaults.
            return _word.Word.Documents.Open(ref file, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
        }
    }
}
