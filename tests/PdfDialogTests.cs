/*
 * Drives the PDF client's main window through its search, feedback, subject and version buttons,
 * and checks what the user is shown and what reaches the server. Each test calls Click, which
 * builds a fresh MainMenus, clicks one button and closes the window. The modal handler set up in
 * the constructor either passes an opened dialog to the answer delegate held in _dialog, or
 * records the label text of a message box in _messages and closes it. The tests then compare
 * _messages and the server's recorded state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using PDFClient;
using Xunit;

namespace Tests
{
    /// <summary>The PDF client's search, feedback, subject and version buttons, clicked in the main window, against the gateway stand-in.</summary>
    public class PdfDialogTests : PdfServerTest
    {
        /// <summary>
        /// Saved here so that Dispose can put back the shared static value, which the version test
        /// overwrites.
        /// </summary>
        private readonly string _pluginDllName = PluginName._pluginDllName;
        private readonly List<string> _messages = new List<string>();
        private readonly Timer _timer;
        /// <summary>
        /// Click sets this before clicking. The modal handler takes it and clears it, so one answer
        /// serves only one dialog.
        /// </summary>
        private Action<Form> _dialog;

        public PdfDialogTests() : base("13800000003:pw3:王五", 5)
        {
            // 按钮打开的对话框交给 _dialog 作答；提示框记下并关闭
            _timer = OnModal(modal =>
            {
                Action<Form> answer = _dialog;
                _dialog = null;
                // Dialogs are told apart by type. A modal whose exact type is Form is treated as a
                // message box and recorded. Any derived form gets the answer, if one is waiting.
                if (answer != null && modal.GetType() != typeof(Form))
                {
                    // BeginInvoke queues the answer on the dialog's message loop, so this handler
                    // returns before the answer runs.
                    modal.BeginInvoke(answer, modal);   // 作答时打开的提示框仍由本计时器关闭
                    return;
                }
                // The answer is put back so that a message box shown before the dialog does not
                // use it up.
                _dialog = answer;
                // The recorded text is every Label's text in the box, joined with no separator, in
                // Descendants order.
                _messages.Add(string.Join("", Descendants(modal).OfType<Label>().Select(l => l.Text)));
                modal.Close();
            });
        }

        public override void Dispose()
        {
            _timer.Dispose();
            base.Dispose();
            // Restored to the value read when the test was constructed.
            PluginName._pluginDllName = _pluginDllName;
        }

        /// <summary>Clicks a button of the main window; the dialog it opens is handed to answer.</summary>
        private void Click(string button, Action<Form> answer = null)
        {
            _dialog = answer;
            using (var main = new MainMenus())
            {
                main.Show();
                Find<Button>(main, button).PerformClick();
                main.Close();
            }
        }

        [Fact]
        public void SearchButtons_OpenTheTermSite_AndTheServerPage()
        {
            LogIn();
            Click("btWebSearch1");
            Click("btWordSea");
            // Both buttons end in the message that the browser could not be opened, so the URLs
            // are checked through that text. The knowledge search URL ends with an empty keyword.
            Assert.Equal(new[] { "无法打开浏览器，请手动访问“术语在线”网页：\r\nhttp://www.termonline.cn",
                "无法打开浏览器，请手动访问“知识检索”网页：\r\nhttp://" + _host + "/web/knowledge/search?keyword=" }, _messages);
        }

        [Fact]
        public void Advice_RefusesEmptyText_AndPostsTheFeedbackToTheServer()
        {
            LogIn();
            int sentEmpty = -1;
            Click("btHAdvice", advice =>
            {
                Find<Button>(advice, "btSubmit").PerformClick();
                // Read between the two submits. A count of 0 shows the empty text was refused
                // before any request was sent.
                sentEmpty = _server.Problems.Count;
                Find<TextBox>(advice, "tbAdvice").Text = "希望支持更多格式";
                Find<Button>(advice, "btSubmit").PerformClick();
            });
            Assert.Equal(0, sentEmpty);
            Assert.Equal(new[] { "请输入反馈内容。", "反馈成功，感谢您的反馈。" }, _messages);
            Assert.Equal("希望支持更多格式", (string)_server.Problems.Single()["problemDesc"]);
        }

        [Fact]
        public void ChooseSubject_StoresTheChosenSubjects_ThatReviewFeatureSends()
        {
            Click("btHSubject", choose =>
            {
                CheckedListBox list = Find<CheckedListBox>(choose, "clbSubject");
                // Checking items 1 and 4 is saved as ",2,5", one comma-led number per item, each
                // one more than its index.
                list.SetItemChecked(1, true);
                list.SetItemChecked(4, true);
                Find<Button>(choose, "btOk").PerformClick();
            });
            Assert.Equal(",2,5", new ReviewFeature("").GetSubject());
            int[] shown = null;
            // Reopening the dialog checks that it shows the saved choice again.
            Click("btHSubject", choose =>
            {
                shown = Find<CheckedListBox>(choose, "clbSubject").CheckedIndices.Cast<int>().ToArray();
                choose.Close();
            });
            Assert.Equal(new[] { 1, 4 }, shown);
        }

        [Fact]
        public void Version_SaysWhenTheClientIsUpToDate()
        {
            // 与 Program.Main 一样以 PDFClient.exe 的版本为本地版本
            PluginName._pluginDllName = "PDFClient.exe";
            // The server reports exactly the client's own assembly version, so the dialog has
            // nothing newer to offer.
            _server.UpdateVersion = typeof(MainMenus).Assembly.GetName().Version.ToString();
            string server = null;
            bool update = true;
            Click("btHVersion", version =>
            {
                update = Find<Button>(version, "btUpdate").Enabled;
                server = Find<Label>(version, "lbServer").Text;
                version.Close();
            });
            Assert.False(update);
            Assert.Equal("当前已是最新版本。", server);
        }
    }
}
