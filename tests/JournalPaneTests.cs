/*
 * Exercises the journal plug-in's check panes in a running Word instance. Most tests build a
 * document with Mark, host a pane in a plain form, tick a grid row and click a pane button. They
 * then check the document text, the remaining content controls, the grid rows and the XML tree
 * stored in the document. The remaining tests go through the ribbon with Check, which logs in and
 * opens a generated .docx first. Throughout, a 300 ms timer runs AnswerOpenForms so that no modal
 * dialog a pane raises blocks the test. Message-box label texts collect in _messages for later
 * assertions, and the save dialog is filled with _saveAs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using BrabeDex.Plugin.Journal;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Tools;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    /// <summary>The word/symbol check pane (modify, connector picker, clear, ignore, false-positive feedback, XLSX export, document-to-grid navigation) and the errata pane, on findings marked in a document of the Word stand-in;
    /// Through the journal ribbon behind the licence check: what the word/symbol check marks, a clean article, the 查重字数 of the duplicate check.</summary>
    [Collection("Word add-in")]
    public class JournalPaneTests : PdfServerTest
    {
        /// <summary>
        /// Namespace of the ReviewRoot and Review elements Mark writes, and the one Tree reads
        /// back.
        /// </summary>
        private const string Ns = "http://www.founder.com/wordDic";
        private readonly Word.Application _word;
        private readonly PluginApplication _app;
        private readonly JournalPlugIn _plugin = PluginManager.pluginList.OfType<JournalPlugIn>().Single();
        /// <summary>
        /// Label texts of each message box AnswerOpenForms closed, in the order they were closed.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// Host form that Show docks each pane into and shows on screen.
        /// </summary>
        private readonly Form _host = new Form();
        /// <summary>
        /// Polls for modal dialogs every 300 ms; it is started in the constructor and disposed
        /// first in Dispose.
        /// </summary>
        private readonly Timer _answer = new Timer { Interval = 300 };
        /// <summary>
        /// Path the export test types into the save dialog.
        /// </summary>
        private string _saveAs;
        private Word.Document _doc;

        public JournalPaneTests(WordAddInFixture word) : base("13800000001:secret:审校", 5)   // own settings, ignore list and gateway
        {
            _word = word.Word;
            _answer.Tick += (sender, e) => AnswerOpenForms();
            _answer.Start();
            // Panes under test get their own PluginApplication over the shared Word instance, with
            // a fresh task-pane collection.
            _app = new PluginApplication(_word, new CustomTaskPaneCollection());
        }

        public override void Dispose()
        {
            _answer.Dispose();
            _host.Dispose();
            base.Dispose();
        }

        /// <summary>A document whose findings (type, content, suggestion) are marked as a check leaves them: a titled content control each and a Review in the tree.</summary>
        private void Mark(string text, params string[][] findings)
        {
            _doc = _word.Documents.Add();
            _doc.Content.Text = text;
            var root = new XElement(XName.Get("ReviewRoot", Ns));
            // from moves past each span once it is found. A finding whose content occurs twice,
            // like the two 秘密 in the ignore test, is therefore located at its next occurrence
            // rather than at the first again.
            int from = 0;
            foreach (string[] f in findings)
            {
                // Findings must be listed in text order, because IndexOf searches only from the
                // end of the previous span. For 他们在在这里做做事。, 在在 gives start 2 and end 4; the search
                // for 做做 then begins at 4 and gives 6 to 8.
                object start = text.IndexOf(f[1], from), end = (int)start + f[1].Length;
                from = (int)end;
                object range = _doc.Range(ref start, ref end);
                Word.ContentControl control = _doc.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText, ref range);
                control.Title = f[0];
                control.Range.HighlightColorIndex = Word.WdColorIndex.wdYellow;
                // The Review's id is the content control's ID, which ties grid row, mark and tree
                // entry together. context holds the whole text.
                root.Add(new XElement(XName.Get("Review", Ns), new XAttribute("id", control.ID), new XAttribute("inspectType", f[0]), new XAttribute("inspectCategory", "错误"),
                    new XAttribute("rule", "规则"), new XAttribute("content", f[1]), new XAttribute("lookup", f[2]), new XAttribute("context", text)));
            }
            _doc.CustomXMLParts.Add(root.ToString());
        }

        /// <summary>Answers the modal forms the panes open: the connector picker takes "～", the login dialog logs in, the save dialog gets _saveAs, message boxes are closed; the progress form closes itself.</summary>
        private void AnswerOpenForms()
        {
            // ToList takes a snapshot first, because closing forms changes Application.OpenForms
            // during the loop. Only modal, visible forms are answered.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is ProcessForm)).ToList())
            {
                // The connector test's expected 1990～2000 relies on this radio button being the
                // one picked.
                if (form is ConnectorTypes)
                {
                    ((RadioButton)form.Controls.Find("rbWholeKreakLine", true)[0]).Checked = true;
                    ((Button)form.Controls.Find("btOK", true)[0]).PerformClick();
                    continue;
                }
                if (form is ReviewLogin)
                {
                    form.Controls.Find("UserName", true)[0].Text = "13800000001";
                    form.Controls.Find("Password", true)[0].Text = "secret";
                    ((Button)form.Controls.Find("OkBtn", true)[0]).PerformClick();
                    continue;
                }
                // Any other dialog is told apart by a button whose text is exactly Save. Without
                // one it is treated as a message box: its labels are recorded and it is closed.
                var controls = All(form).ToList();
                Button save = controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                if (save == null)
                {
                    _messages.AddRange(controls.OfType<Label>().Select(l => l.Text));
                    form.Close();
                    continue;
                }
                // The file-name box is taken as the only ComboBox of exactly that type with an
                // editable drop-down; Single throws if the dialog has none or several.
                controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = _saveAs;
                save.PerformClick();
            }
        }

        /// <summary>
        /// Walks the tree depth-first, yielding a parent before its children, so controls nested in
        /// panels are reached.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Docks the pane to fill the host, shows the host and pumps messages once, so messages
        /// posted while the pane loads are processed before the test touches it.
        /// </summary>
        private T Show<T>(T pane) where T : Control
        {
            pane.Dock = DockStyle.Fill;
            _host.Controls.Add(pane);
            _host.Show();
            Application.DoEvents();
            return pane;
        }

        /// <summary>The word/symbol pane as the ribbon opens it, on the tab of the given title.</summary>
        private WordDicPanel Tab(string title)
        {
            var ctrl = Show(new WordDicCtrl(_app, false, Ns, "WordDicCheck"));
            TabControl tabs = ctrl.Controls.OfType<TabControl>().Single();
            // Single throws unless exactly one tab carries the title. DoEvents then lets the tab
            // switch be processed before the panel is read.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == title);
            Application.DoEvents();
            return tabs.SelectedTab.Controls.OfType<WordDicPanel>().Single();
        }

        /// <summary>Ticks a row the way a click in the tick column does.</summary>
        private static void Tick(Control pane, int row)
        {
            // Setting CurrentCell first puts the row under the cursor. The protected
            // OnCellMouseClick is then invoked by reflection for column 0 of that row with a
            // single left click, so the grid's own click handling ticks it.
            DataGridView grid = Find<DataGridView>(pane, "dgvSymbol");
            grid.CurrentCell = grid.Rows[row].Cells["Content"];
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }

        /// <summary>The findings the pane's grid shows.</summary>
        private static string[] Contents(Control pane)
        {
            return Find<DataGridView>(pane, "dgvSymbol").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Content"].Value).ToArray();
        }

        /// <summary>Opens an article with the text and clicks the check on the journal ribbon, as a logged-in user without the licence.</summary>
        private void Check(string id, string text)
        {
            // Login happens before every ribbon click, and the ribbon's check then runs on the
            // document opened here.
            LogIn();
            PluginRibbon._plugIn = _plugin;   // another test's ribbon may have reset the shared plug-in
            object file = WordAddInTests.NewDocx(LibraryTests.NewFolder(), text), m = Type.Missing;
            _doc = _word.Documents.Open(ref file, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            _plugin.GetRibbon().OnClickButton(new RibbonControl(id));
        }

        private string Tree()
        {
            return Utility.GetPackInfoPart(_doc, Ns);
        }

        [Fact]
        public void Modify_GroupsTheThousands_AndDropsMarkRowAndFinding()
        {
            // Only row 0 is ticked, so only 1234567 is grouped; the second mark, its row and its
            // Review must survive.
            Mark("销售额为1234567元，成本为7654321元。", new[] { "千分位检查", "1234567", "1,234,567" }, new[] { "千分位检查", "7654321", "7,654,321" });
            WordDicPanel pane = Tab("千分位");
            Tick(pane, 0);
            Find<Button>(pane, "btnModify").PerformClick();

            // The trailing \r is the paragraph mark Word ends the content with.
            Assert.Equal("销售额为1,234,567元，成本为7654321元。\r", _doc.Content.Text);
            Assert.Single(_doc.ContentControls.Cast<Word.ContentControl>());
            Assert.Equal(1, Find<DataGridView>(pane, "dgvSymbol").RowCount);
            Assert.DoesNotContain("\"1234567\"", Tree());
            Assert.Contains("\"7654321\"", Tree());
        }

        [Fact]
        public void Modify_JoinsARangeWithThePickedConnector()
        {
            Mark("时间为1990-2000年。", new[] { "连接符号检查", "1990-2000", "1990～2000" });
            WordDicPanel pane = Tab("标点符号");
            Tick(pane, 0);
            Find<Button>(pane, "btnModify").PerformClick();

            Assert.Equal("时间为1990～2000年。\r", _doc.Content.Text);
            Assert.Empty(_doc.ContentControls);
        }

        [Fact]
        public void EnteringAMarkInTheDocument_TicksItsRow_AndRecordsTheOperation()
        {
            Mark("他们在在这里做做事。", new[] { "错别字", "在在", "在" }, new[] { "错别字", "做做", "做" });
            WordDicPanel pane = Tab("错别字");
            var ids = _doc.ContentControls.Cast<Word.ContentControl>().Select(c => c.ID).ToList();
            // Position 7 lies inside 做做, which spans characters 6 to 8, so selecting there enters
            // the second mark. The operation record is then expected to hold that mark as current
            // and the first as previous.
            object start = 7, end = 7;
            _doc.Range(ref start, ref end).Select();

            DataGridView grid = Find<DataGridView>(pane, "dgvSymbol");
            Assert.True(grid.Rows[1].Selected);
            Assert.True(Convert.ToBoolean(grid.Rows[1].Cells[0].Value));
            string current = null, previous = null;
            Utility.ReadOperationRecord(_doc, "", ref current, ref previous);
            Assert.Equal(new[] { ids[1], ids[0] }, new[] { current, previous });
        }

        [Fact]
        public void Clear_KeepsTheText_AndRemovesOnlyThatMark()
        {
            Mark("他们在在这里做做事。", new[] { "错别字", "在在", "在" }, new[] { "错别字", "做做", "做" });
            WordDicPanel pane = Tab("错别字");
            Tick(pane, 0);
            Find<Button>(pane, "btnReset").PerformClick();

            Assert.Equal("他们在在这里做做事。\r", _doc.Content.Text);
            Assert.Equal(new[] { "做做" }, _doc.ContentControls.Cast<Word.ContentControl>().Select(c => c.Range.Text));
            Assert.Equal(new[] { "做做" }, Contents(pane));
            // Characters 2 to 4 are the cleared 在在; the text stays, but its highlight must be
            // gone.
            object start = 2, end = 4;
            Assert.Equal(Word.WdColorIndex.wdNoHighlight, _doc.Range(ref start, ref end).HighlightColorIndex);
            Assert.DoesNotContain("content=\"在在\"", Tree());
        }

        [Fact]
        public void Ignore_UnmarksTheWordEverywhere_AndKeepsItInTheLocalList()
        {
            // 秘密 occurs twice and is listed twice, so Mark wraps both occurrences; ticking only
            // row 0 must still unmark both.
            Mark("秘密一词，又见秘密；另有敏感。", new[] { "敏感词", "秘密", "" }, new[] { "敏感词", "秘密", "" }, new[] { "敏感词", "敏感", "" });
            WordDicPanel pane = Tab("敏感词");
            Tick(pane, 0);
            Find<Button>(pane, "btnLocalIgnore").PerformClick();

            Assert.Equal(new[] { "敏感" }, _doc.ContentControls.Cast<Word.ContentControl>().Select(c => c.Range.Text));
            Assert.Equal(new[] { "敏感" }, Contents(pane));
            Assert.DoesNotContain("content=\"秘密\"", Tree());
            // The local ignore list row must keep both the word and its type.
            Assert.Contains(IgnoreClass.LoadIgnoreWords().Rows.Cast<System.Data.DataRow>(), r => (string)r["words"] == "秘密" && (string)r["type"] == "敏感词");
        }
    
        [Fact]
        public void Export_WritesTheFindingsToXlsx_WithTheFindingColouredInItsContext()
        {
            Mark("他们在在这里做做事。", new[] { "错别字", "在在", "在" }, new[] { "错别字", "做做", "做" });
            WordDicPanel pane = Tab("错别字");
            // A unique file name in a temp subfolder, whose folder is created before the export
            // button is clicked.
            _saveAs = Path.Combine(Path.GetTempPath(), "brabedex-tests", Guid.NewGuid().ToString("N") + ".xlsx");
            Directory.CreateDirectory(Path.GetDirectoryName(_saveAs));
            Find<Button>(pane, "btnExport").PerformClick();

            using (SpreadsheetDocument xlsx = SpreadsheetDocument.Open(_saveAs, false))
            {
                // Each spreadsheet row is flattened to its cells' inner texts; row 0 is the
                // header.
                var rows = xlsx.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<S.Row>().Select(r => r.Elements<S.Cell>().Select(c => c.InnerText).ToList()).ToList();
                Assert.Equal(new[] { "错误类别", "结果", "建议内容", "顺序页码", "详细信息" }, rows[0]);
                Assert.Equal(new[] { "错别字", "在在", "在", "第1页第1行", "他们在在这里做做事。" }, rows[1]);
                // The first run carrying run properties is the coloured one. 00FF0000 is red
                // written as ARGB.
                S.Run marked = xlsx.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<S.Run>().First(r => r.RunProperties != null);
                Assert.Equal("在在", marked.InnerText);
                Assert.Equal("00FF0000", marked.RunProperties.GetFirstChild<S.Color>().Rgb.Value);
            }
            File.Delete(_saveAs);
            // After the export finishes, the export button must be enabled again.
            Assert.True(Find<Button>(pane, "btnExport").Enabled);
        }

        [Fact]
        public void Feedback_PostsTheTickedFindingAsAFalsePositive()
        {
            // A second paragraph is added so the expected detail, the first paragraph alone,
            // differs from the whole text Mark stores as context.
            Mark("他们在在这里做做事。\r第二段。", new[] { "错别字", "在在", "在" }, new[] { "错别字", "做做", "做" });
            WordDicPanel pane = Tab("错别字");
            Tick(pane, 1);
            Find<Button>(pane, "btnFeedback").PerformClick();

            // _server records each posted problem; Single demands exactly one post for the one
            // ticked row.
            var problem = _server.Problems.Single();
            Assert.Equal("做做", (string)problem["problemDesc"]);
            Assert.Equal("做", (string)problem["problemOpinion"]);
            // errorType is the type's code from typeDict, compared as a string.
            Assert.Equal(StringDefinition.typeDict["错别字"].ToString(), (string)problem["errorType"]);
            Assert.Equal("他们在在这里做做事。", (string)problem["detail"]);
        }

        [Fact]
        public void ErrataPane_ModifyReplacesTheFindingWithItsSuggestion()
        {
            Mark("温度为30℃左右，湿度为50％。", new[] { "非法字符检查", "℃", "°C" }, new[] { "非法字符检查", "％", "%" });
            CorrigendumCtrl pane = Show(new CorrigendumCtrl(_app, false, Ns, "CorrigendumButton"));
            // Both findings must appear in the errata grid before any action is taken.
            Assert.Equal(2, Find<DataGridView>(pane, "dgvSymbol").RowCount);
            Tick(pane, 0);
            Find<Button>(pane, "btnModify").PerformClick();

            Assert.Equal("温度为30°C左右，湿度为50％。\r", _doc.Content.Text);
            Assert.Equal(new[] { "％" }, _doc.ContentControls.Cast<Word.ContentControl>().Select(c => c.Range.Text));
            Assert.Equal(new[] { "％" }, Contents(pane));
            Assert.DoesNotContain("content=\"℃\"", Tree());
        }

        /// <summary>The errata pane the 勘误列表 toggle on the journal ribbon opens.</summary>
        private CorrigendumCtrl Errata()
        {
            _plugin.GetRibbon().OnClickToggleBotton(new RibbonControl("CorrigendumButton"), true);
            Application.DoEvents();   // runs the check's posted completion, which the test runner waits for
            return (CorrigendumCtrl)_plugin._CorrigendumPane.Control;
        }

        [Fact]
        public void ErrataPane_ClearOnTheFirstRow_KeepsTheNextRowAndItsMark()
        {
            // Three findings across two paragraphs: two repeated words and a doubled comma.
            Check("WordDicCheck", "本文讨论讨论期刊稿件的校对方法，，并给出实例。\r校对需要细心细心。");
            CorrigendumCtrl pane = Errata();
            Assert.Equal(new[] { "讨论讨论", "，，", "细心细心" }, Contents(pane));
            Tick(pane, 0);
            // Clearing the first row must leave every later row and mark, and the text itself,
            // untouched.
            Find<Button>(pane, "btnReset").PerformClick();

            Assert.Equal(new[] { "，，", "细心细心" }, Contents(pane));
            Assert.Equal(new[] { "，，", "细心细心" }, _doc.ContentControls.Cast<Word.ContentControl>().Select(c => c.Range.Text));
            Assert.StartsWith("本文讨论讨论期刊", _doc.Content.Text);
        }

        [Fact]
        public void ErrataPane_QueueBarLeadsToTheDuplicateCheckPane()
        {
            const string sentence = "随后将稿件连同审稿单一并送交两位同行专家进行外审，并请专家在三周之内返回书面意见。";
            // The long sentence appears twice, the second time after 作者修改稿件。, so the duplicate
            // check has a repeat to find.
            Check("WordDicCheck", "本文讨论讨论期刊稿件的校对方法。\r" + sentence + "\r作者修改稿件。" + sentence);
            // The duplicate check runs before the errata pane opens. The pane's queue bar is then
            // expected to offer 上下文查重 as its next step.
            _plugin.GetRibbon().OnClickButton(new RibbonControl("TxtDuplicate"));
            Control queue = Find<UserControl>(Errata(), "queueFrm1");
            Assert.True(queue.Visible);
            Button next = Find<Button>(queue, "BtNext");
            Assert.Equal("上下文查重", next.Text);
            next.PerformClick();

            Assert.True(_plugin._DupCheckPane.Visible);
            Assert.Equal(2, Descendants(_plugin._DupCheckPane.Control).OfType<ListView>().Single().Items.Count);   // the sentence and its repeat
        }

        [Fact]
        public void WordDicCheck_MarksATextOnceForAllItsTypes_SkipsWordsIgnoredForTheirType_AndClearsOneTypeOfAMark()
        {
            // The five types are stored as one |-separated setting. The expected titles show the
            // fifth type's marks merged into the same controls as the first type's.
            FileSetting.SetSetting("ReviewProperty", StringDefinition.CharsCheckKey, "错别字|标点符号|量和单位|千分位检查|敏感词");   // the stand-in's fifth type repeats the first's rule
            // 讨论讨论 is ignored only for 敏感词, so it keeps its 错别字 mark. Meanwhile 研究研究 carries both
            // types in one comma-separated title.
            IgnoreClass.SetReviewIgnoreAllType("敏感词", "讨论讨论");
            Check("WordDicCheck", "本文讨论讨论细胞，研究研究方法。");

            Func<string[]> marks = () => _doc.ContentControls.Cast<Word.ContentControl>().Select(c => c.Range.Text + ":" + c.Title).ToArray();
            Assert.Equal(new[] { "讨论讨论:错别字", "研究研究:错别字,敏感词" }, marks());
            string id = _doc.ContentControls.Cast<Word.ContentControl>().Last().ID;
            // Each type has its own Review element, and both share the content control's id.
            Assert.Equal(new[] { "错别字", "敏感词" }, XElement.Parse(Tree()).Elements().Where(r => (string)r.Attribute("id") == id).Select(r => (string)r.Attribute("inspectType")));
            WordDicPanel pane = Tab("敏感词");
            Tick(pane, 0);
            // Clearing on the 敏感词 tab removes only that type from the title; the control and its
            // 错别字 finding stay.
            Find<Button>(pane, "btnReset").PerformClick();
            Assert.Equal(new[] { "讨论讨论:错别字", "研究研究:错别字" }, marks());
        }

        [Fact]
        public void WordDicCheck_OnACleanArticle_SaysSoOnceAndShowsNoPane_AsDoesItsHistoryToggle()
        {
            Check("WordDicCheck", "本文讨论细胞的分裂。");
            // The history toggle on a clean article must report the same message instead of
            // opening an empty pane, which is why two identical messages are expected.
            _plugin.GetRibbon().OnClickToggleBotton(new RibbonControl("hstyWordDic"), true);

            Assert.Equal(new[] { "稿件无错误", "稿件无错误" }, _messages);
            Assert.False(_plugin.GetApplication().CesApplication.GetPane("字词符号").Visible);
        }

        [Fact]
        public void DuplicateCheck_CountsOnlySentencesOfTheSetLength()
        {
            const string sentence = "细胞分裂是生命得以延续的基础。", shorter = "细胞在分裂。";
            // DupCharNumber sets the sentence length that counts. The long sentence is 15
            // characters including its full stop, and the short one is 6.
            FileSetting.SetSystemSetting("DupCharNumber", "15");
            // Long and short sentences alternate, with the long one occurring three times.
            Check("TxtDuplicate", sentence + shorter + sentence + shorter + sentence);

            Assert.EndsWith("可疑内容2处", _messages.Single());   // the long sentence twice again; the short one is under the limit
        }
    }
}
