using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The PDF client's search, feedback, subject and version buttons (P7, P9) against the gateway stand-in.</summary>
    public class PdfDialogTests : IDisposable
    {
        private readonly string _pluginName = PluginName._pluginName;
        private readonly string _pluginDllName = PluginName._pluginDllName;
        private readonly ReviewGateway.ReviewServer _server;
        private readonly string _host;
        private readonly List<string> _messages = new List<string>();
        private readonly Timer _timer = new Timer { Interval = 200 };

        public PdfDialogTests()
        {
            PluginName._pluginName = "BrabeDexDialogTest" + Guid.NewGuid().ToString("N");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _host = "127.0.0.1:" + port;
            _server = new ReviewGateway.ReviewServer(port, new[] { "13800000003:pw3:王五" }, 5);
            _server.Start();
            FileSetting.SetSetting("ReviewProperty", "HttpHost", _host);
            // 记下并关闭弹出的提示框
            _timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (modal == null) return;
                _messages.Add(string.Join("", Controls(modal).OfType<Label>().Select(l => l.Text)));
                modal.Close();
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
            _server.Stop();
            try { Directory.Delete(Path.GetDirectoryName(FileSetting.destPath.TrimEnd(Path.DirectorySeparatorChar)), true); } catch { }
            PluginName._pluginName = _pluginName;
            PluginName._pluginDllName = _pluginDllName;
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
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
            string login = Http.HttpPostRequest("http://" + _host + "/book-user-provider/user/login",
                new JObject { ["phone"] = HardInfoClass.Encrypt("13800000003"), ["password"] = HardInfoClass.Encrypt("pw3") }.ToString(), "login");
            FileSetting.SetSetting("UserLogin", "AuthToken", (string)JToken.Parse(login)["data"]["authToken"]);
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
