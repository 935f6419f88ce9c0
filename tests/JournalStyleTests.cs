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
    /// <summary>Jobs W11, W12, W15 behind the licence check: the journal ribbon's style checks, reference checks and duplicate checks.</summary>
    [Collection("Word add-in")]
    public class JournalStyleTests : PdfServerTest
    {
        private const string Article = "细胞分裂研究\r摘要：本文讨论细胞分裂。\r中图分类号：Q2\r1 引言\r细胞分裂见图1与图3，已有研究[1]，另见[3][2]与[5]。\r3 方法\r"
            + "图1 细胞结构\r图3 分裂过程\r参考文献\r[1] 张三. 细胞研究[J]. 生物学报, 2020.\r[2] 李四. 细胞分裂. 北京: 科学出版社, 2019.\r"
            + "[3] 张三. 细胞研究[J]. 生物学报, 2020.\r[4] 王五. 分裂机理[M]. 北京: 科学出版社, 2018.";
        private readonly WordAddInFixture _word;
        private readonly JournalPlugIn _plugin = PluginManager.pluginList.OfType<JournalPlugIn>().Single();
        private readonly JournalPluginRibbon _ribbon;
        private readonly Timer _answer = OnModal(form => form.BeginInvoke((Action)(() => Answer(form))));

        public JournalStyleTests(WordAddInFixture word) : base("13800000001:secret:审校", 5)
        {
            _word = word;
            LogIn();
            _ribbon = (JournalPluginRibbon)_plugin.GetRibbon();
            PluginRibbon._plugIn = _plugin;   // another test's ribbon may have reset the shared plug-in
        }

        public override void Dispose()
        {
            _answer.Dispose();
            base.Dispose();
        }

        /// <summary>Picks every manuscript offered for the batch and confirms; asks for the report of a finished check; closes message boxes.</summary>
        private static void Answer(Form form)
        {
            var files = form.Controls.OfType<CheckedListBox>().SingleOrDefault();
            for (int i = 0; files != null && i < files.Items.Count; i++) files.SetItemChecked(i, true);
            if (form is MutiDup || form is MultFunction) form.Controls.OfType<Button>().Single().PerformClick();
            else form.Close();
        }

        private Word.Document Open(string path)
        {
            object file = path, m = Type.Missing;
            return _word.Word.Documents.Open(ref file, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
        }

        /// <summary>Clicks the check and returns the rows "type:content" of the pane it opens.</summary>
        private string[] Check(string id, string title)
        {
            _ribbon.OnClickButton(new RibbonControl(id));
            Control pane = _plugin.GetApplication().CesApplication.GetPane(title).Control;
            return pane.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + ":" + i.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void StyleChecks_ListTheirOwnFindingsInTheirPanes()
        {
            Open(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "")).Content.Text = Article;
            Assert.Equal(new[] { ":1 引言", ":3 方法", "标题序号不连续:3 方法" }, Check("OutLineCheck", "大纲检查"));
            Assert.Equal(new[] { "图序不连续:图3 分裂过程" }, Check("ImageCheck", "图片检查"));
            Assert.Equal(new[] { "引用的文献不存在:[5]" }, Check("RefCheck", "引用检查"));
            Assert.Equal(new[] { "缺少元数据:关键词" }, Check("MetaCheck", "元数据检查"));
            Assert.Equal(new[] { "缺少版面要素:文献标识码" }, Check("PageElementCheck", "版面要素"));
        }

        [Fact]
        public void ReferenceChecks_ListFormatCitationOrderAndDuplicateFindings()
        {
            Open(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "")).Content.Text = Article;
            string[] all = { "文献类型标识缺失:[2] 李四. 细胞分裂. 北京: 科学出版社, 2019.", "文献未被引用:[4] 王五. 分裂机理[M]. 北京: 科学出版社, 2018.",
                "文献引用顺序不正确:[2]", "文献重复:[3] 张三. 细胞研究[J]. 生物学报, 2020." };
            Assert.Equal(all, Check("ReferenceCheck", "参考文献"));
            Assert.Equal(all.Take(1), Check("ReferenceFormat", "参考文献格式"));
            Assert.Equal(all.Skip(1).Take(1), Check("ReferenceRef", "参考文献引用"));
            Assert.Equal(all.Skip(2).Take(1), Check("ReferenceSeq", "参考文献顺序"));
            Assert.Equal(all.Skip(3), Check("ReferenceDup", "参考文献查重"));
        }

        [Fact]
        public void DuplicateChecks_ListTheRepeatedSentences_OfTheDocumentAndOfTheChosenManuscripts()
        {
            const string sentence = "细胞分裂是生命延续的基础。";
            string dir = LibraryTests.NewFolder();
            Open(WordAddInTests.NewDocx(dir, sentence + "本文研究细胞。" + sentence));
            Assert.Equal(new[] { "基准句:" + sentence, "相同:" + sentence }, Check("TxtDuplicate", "上下文查重"));

            File.Move(WordAddInTests.NewDocx(LibraryTests.NewFolder(), "另一篇稿件。" + sentence), Path.Combine(dir, "other.docx"));
            _ribbon.OnClickButton(new RibbonControl("MultTxtDuplicate"));
            using (BatchDupCheck batch = Application.OpenForms.OfType<BatchDupCheck>().Single())
            {
                var names = batch.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text);
                Assert.Equal(new[] { "article.docx", "article.docx", "other.docx" }, names.OrderBy(n => n, StringComparer.Ordinal));
            }
        }
    }
}
