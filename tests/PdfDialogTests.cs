using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Xunit;

namespace Tests
{
    /// <summary>The PDF client's search, feedback, subject and version buttons (P7, P9) against the gateway stand-in.</summary>
    public class PdfDialogTests : PdfServerTest
    {
        private readonly string _pluginDllName = PluginName._pluginDllName;
        private readonly List<string> _messages = new List<string>();
        private readonly Timer _timer;

        public PdfDialogTests() : base("13800000003:pw3:王五", 5)
        {
            // 记下并关闭弹出的提示框
            _timer = OnModal(modal =>
            {
                _messages.Add(string.Join("", Controls(modal).OfType<Label>().Select(l => l.Text)));
                modal.Close();
            });
        }

        public override void Dispose()
        {
            _timer.Dispose();
            base.Dispose();
            PluginName._pluginDllName = _pluginDllName;
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        [Fact]
        public void WebHandle_BuildsTheTermSiteSearch_AndTheServerPageForAButton()
        {
            Assert.Equal("http://www.termonline.cn/search?k=%E9%87%8F%E5%AD%90", new WebHandle("btWebSearch1", "术语在线").GetUrl("量子"));
            Assert.Equal("https://baike.baidu.com", new WebHandle("btWebSearch2", "百度百科").GetUrl(""));
            Assert.Equal("http://" + _host + "/web/knowledge/search?keyword=a%20b", new WebHandle("btWordSea", "知识检索").GetUrl("a b"));
        }

        [Fact]
        public void Advice_RefusesEmptyText_AndPostsTheFeedbackToTheServer()
        {
            LogIn();
            using (var advice = new Advice(null, 0))
            {
                advice.Show();
                Find<Button>(advice, "btSubmit").PerformClick();
                Assert.Equal(new[] { "请输入反馈内容。" }, _messages);
                Assert.Empty(_server.Problems);
                Find<TextBox>(advice, "tbAdvice").Text = "希望支持更多格式";
                Find<Button>(advice, "btSubmit").PerformClick();
            }
            Assert.Equal("希望支持更多格式", (string)_server.Problems.Single()["problemDesc"]);
            Assert.Equal("反馈成功，感谢您的反馈。", _messages.Last());
        }

        [Fact]
        public void ChooseSubject_StoresTheChosenSubjects_ThatReviewFeatureSends()
        {
            using (var choose = new ChooseSubject(true, true))
            {
                choose.Show();
                CheckedListBox list = Find<CheckedListBox>(choose, "clbSubject");
                list.SetItemChecked(1, true);
                list.SetItemChecked(4, true);
                Find<Button>(choose, "btOk").PerformClick();
            }
            Assert.Equal(",2,5", new ReviewFeature("").GetSubject());
            using (var choose = new ChooseSubject(true, true))
            {
                choose.Show();
                Assert.Equal(new[] { 1, 4 }, Find<CheckedListBox>(choose, "clbSubject").CheckedIndices.Cast<int>());
            }
        }

        [Fact]
        public void Version_OffersTheUpdateOnlyWhenTheServerHasANewerVersion()
        {
            // 与 Program.Main 一样以 PDFClient.exe 的版本为本地版本
            PluginName._pluginDllName = "PDFClient.exe";
            _server.UpdateVersion = typeof(PDFClient.MainMenus).Assembly.GetName().Version.ToString();
            using (var version = new BrabeDex.BusinessLogic.Version(false))
            {
                version.Show();
                Assert.False(Find<Button>(version, "btUpdate").Enabled);
                Assert.Equal("当前已是最新版本。", Find<Label>(version, "lbServer").Text);
            }
            _server.UpdateVersion = "99.9.0.0";
            using (var version = new BrabeDex.BusinessLogic.Version(false))
            {
                version.Show();
                Assert.Equal("发现新版本：98.8.0.0", Find<Label>(version, "lbServer").Text);
                Find<Button>(version, "btUpdate").PerformClick();
                Assert.True(version.updateVersion);
            }
        }
    }
}
