/*
 * Runs the journal ribbon's style, reference and duplicate checks through the shared ribbon base
 * class, which hands each modal form that appears to Answer. Check clicks a ribbon button and
 * reads the list view of the pane that check opens, turning each row into "type:content" so
 * results compare as plain strings. The batch duplicate test depends on the open document's
 * folder: a second manuscript moved into it is then offered in the batch form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Plugin.Core;
using BrabeDex.Plugin.Journal;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    /// <summary>Behind the licence check: the journal ribbon's style checks, reference checks and duplicate checks.</summary>
    [Collection("Word add-in")]
    public class JournalStyleTests : JournalRibbonTest
    {
        /// <summary>
        /// The figure numbers jump from 1 to 3, and reference 3 repeats reference 1 word for word.
        /// These give the image check and the duplicate-reference check one finding each.
        /// Paragraphs are separated by \r, as in Word.
        /// </summary>
        private const string Article = "细胞分裂研究\r摘要：本文讨论细胞分裂。\r中图分类号：Q2\r1 引言\r细胞分裂见图1与图3，已有研究[1]，另见[3][2]与[5]。\r3 方法\r"
            + "图1 细胞结构\r图3 分裂过程\r参考文献\r[1] 张三. 细胞研究[J]. 生物学报, 2020.\r[2] 李四. 细胞分裂. 北京: 科学出版社, 2019.\r"
            + "[3] 张三. 细胞研究[J]. 生物学报, 2020.\r[4] 王五. 分裂机理[M]. 北京: 科学出版社, 2018.";

        public JournalStyleTests(WordAddInFixture word) : base(word, Answer)
        {
        }

        /// <summary>Picks every manuscript offered for the batch and confirms; asks for the report of a finished check; closes message boxes.</summary>
        private static void Answer(Form form)
        {
            // Only the manuscript picker has a checked list box. For any other form it is null and
            // the loop does not run.
            var files = form.Controls.OfType<CheckedListBox>().SingleOrDefault();
            for (int i = 0; files != null && i < files.Items.Count; i++) files.SetItemChecked(i, true);
            // These two forms each have a single button that starts the work, and Single fails if
            // another button appears. Every other form is simply closed.
            if (form is MutiDup || form is MultFunction) form.Controls.OfType<Button>().Single().PerformClick();
            else form.Close();
        }

        /// <summary>Clicks the check and returns the rows "type:content" of the pane it opens.</summary>
        private string[] Check(string id, string title)
        {
            _ribbon.OnClickButton(new RibbonControl(id));
            Control pane = _plugin.GetApplication().CesApplication.GetPane(title).Control;
            // Columns 0 and 1 hold the finding's type and content. Single also requires the pane
            // to hold exactly one list view.
            return pane.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + ":" + i.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void StyleAndReferenceChecks_ListTheirOwnFindingsInTheirPanes()
        {
            // Setting Content.Text replaces the empty document's body in one step.
            Open(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "")).Content.Text = Article;
            Assert.Equal(new[] { "图序不连续:图3 分裂过程" }, Check("ImageCheck", "图片检查"));
            Assert.Equal(new[] { "文献重复:[3] 张三. 细胞研究[J]. 生物学报, 2020." }, Check("ReferenceDup", "参考文献查重"));
        }

        [Fact]
        public void DuplicateChecks_ListTheRepeatedSentences_OfTheDocumentAndOfTheChosenManuscripts()
        {
            const string sentence = "细胞分裂是生命延续的基础，也是生物体生长、发育与繁殖的前提条件。";
            string dir = LibraryTests.NewFolder();
            Open(WordAddInTests.NewDocx(dir, sentence + "本文研究细胞。" + sentence));
            // The first copy of the sentence is reported as the base sentence and the second as
            // its repeat.
            Assert.Equal(new[] { "基准句:" + sentence, "相同:" + sentence }, Check("TxtDuplicate", "上下文查重"));

            // The second manuscript is built in another folder and then moved beside the open
            // document, so the batch form offers both files.
            File.Move(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "另一篇稿件。" + sentence), Path.Combine(dir, "other.docx"));
            _ribbon.OnClickButton(new RibbonControl("MultTxtDuplicate"));
            using (BatchDupCheck batch = Application.OpenForms.OfType<BatchDupCheck>().Single())
            {
                var names = batch.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text);
                // Ordinal sorting makes the comparison independent of the order in which the rows
                // were added.
                Assert.Equal(new[] { "article.docx", "article.docx", "other.docx" }, names.OrderBy(n => n, StringComparer.Ordinal));
            }
        }
    }
}
