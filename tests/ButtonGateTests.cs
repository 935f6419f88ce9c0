/*
 * Drives ribbon clicks through PluginRibbonContainer.Instance.OnClickButton and checks what the
 * gate in front of the plug-ins does: which modal forms it shows, whether the click reaches the
 * registered SpyRibbon, and what it stores in the settings. Each test runs under its own plug-in
 * name, so its settings and temp folders are its own. Dispose stops the server, deletes those
 * folders and only then restores the shared name. Tests that need a login start a local
 * ReviewServer through StartServer, which also writes the host, the user and the encrypted
 * password to the settings. Click answers forms from a WinForms timer, because the click does not
 * return while a modal form is open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using Microsoft.Office.Core;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    /// <summary>
    /// Every class marked with this collection shares one WordAddInFixture, created once for the
    /// collection, and xUnit does not run these classes in parallel with each other, which matters
    /// because they change the shared plug-in name and ribbon list.
    /// </summary>
    [CollectionDefinition("Word add-in")]
    public class WordAddInCollection : ICollectionFixture<WordAddInFixture> { }

    /// <summary>The gate every ribbon click passes (PluginRibbonContainer.ButtonLimit), against the gateway stand-in.</summary>
    [Collection("Word add-in")]
    public class ButtonGateTests : IDisposable
    {
        private readonly WordAddInFixture _word;
        /// <summary>
        /// The plug-in name from before the test, which Dispose puts back once the per-test folders
        /// are gone.
        /// </summary>
        private readonly string _pluginName = PluginName._pluginName;
        private readonly SpyRibbon _spy = new SpyRibbon();
        private readonly List<string> _freeChecks = new List<string>();
        /// <summary>
        /// Kept in a field so that Dispose can unsubscribe the very delegate that was added; a new
        /// lambda written there would not match it.
        /// </summary>
        private readonly EventHandler _onFreeCheck;
        private ReviewGateway.ReviewServer _server;

        public ButtonGateTests(WordAddInFixture word)
        {
            _word = word;
            PluginName._pluginName = "BrabeDexGate" + Guid.NewGuid().ToString("N");   // own settings file
            // Registering the spy lets the tests see which clicks the gate passes on; Dispose
            // removes it again, so it does not collect clicks from later tests.
            PluginRibbonContainer.Instance.Ribbons.Add(_spy);
            _onFreeCheck = (s, e) => _freeChecks.Add("free check");
            BaseClass.ButtonReview += _onFreeCheck;
        }

        public void Dispose()
        {
            BaseClass.ButtonReview -= _onFreeCheck;
            PluginRibbonContainer.Instance.Ribbons.Remove(_spy);
            _server?.Stop();
            // Trimming the trailing separator makes GetDirectoryName return the folder above
            // destPath, not destPath itself; errors such as a missing or locked folder are
            // swallowed, so cleanup does not fail the test.
            try { Directory.Delete(Path.GetDirectoryName(FileSetting.destPath.TrimEnd(Path.DirectorySeparatorChar)), true); } catch { }
            try { Directory.Delete(Path.Combine(Path.GetTempPath(), PluginName._pluginName), true); } catch { }
            // Restored last because the line above builds the temp folder name from the per-test
            // name.
            PluginName._pluginName = _pluginName;
        }

        /// <summary>Stands for a plug-in: records the clicks the gate lets through.</summary>
        private class SpyRibbon : PluginRibbon
        {
            public readonly List<string> Clicks = new List<string>();
            public SpyRibbon() : base(null) { }
            public override void OnClickButton(IRibbonControl control) { Clicks.Add(control.Id); }
        }

        /// <summary>Starts the stand-in with user 13800000001/secret, points HttpHost at it and stores the user's credentials.</summary>
        internal static ReviewGateway.ReviewServer StartServer(int dailyLimit, string storedPassword, string updateVersion = "")
        {
            int port = OssPeers.FreePort();
            var server = new ReviewGateway.ReviewServer(port, new[] { "13800000001:secret:张三" }, dailyLimit) { UpdateVersion = updateVersion };
            server.Start();
            // The host setting gets the loopback address and the free port the server was started
            // on.
            FileSetting.SetSetting("ReviewProperty", "HttpHost", "127.0.0.1:" + port);
            FileSetting.SetSetting("UserLogin", "ReviewUser", "13800000001");
            // The password is stored encrypted, the form the login test later expects after a
            // successful login; passing "wrong" here forces the login dialog.
            FileSetting.SetSetting("UserLogin", "ReviewPass", HardInfoClass.Encrypt(storedPassword));
            return server;
        }

        private Word.Document Open(string text, bool readOnly = false)
        {
            // ReadOnly is the third parameter of Documents.Open; Type.Missing for the other
            // thirteen leaves Word's defaults.
            object path = WordAddInTests.NewDocx(LibraryTests.NewFolder(), text), ro = readOnly, m = Type.Missing;
            return _word.Word.Documents.Open(ref path, ref m, ref ro, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
        }

        /// <summary>The text a form shows (labels and buttons, not its caption or input boxes).</summary>
        private static string TextOf(System.Windows.Forms.Control c)
        {
            // Walks the child controls depth first, skipping hidden ones and the text of text
            // boxes, but not their children; the form's own Text is never read. Example: a box
            // holding the label "请先保存文档或打开新稿件后重试。" and the button "确定" gives "请先保存文档或打开新稿件后重试。确定",
            // the string the first test expects.
            return string.Concat(c.Controls.Cast<System.Windows.Forms.Control>().Where(x => x.Visible).Select(x => (x is TextBoxBase ? "" : x.Text) + TextOf(x)));
        }

        /// <summary>
        /// Clicks a ribbon button as the ribbon does. Each modal form that comes up is recorded (type: text) and handed to
        /// the next answer; when the answers run out a form is closed (the update form is left to run).
        /// </summary>
        private List<string> Click(string id, params Action<Form>[] answers)
        {
            var seen = new List<string>();
            var queue = new Queue<Action<Form>>(answers);
            // A WinForms timer ticks on the UI thread from whatever message loop is running, so it
            // keeps firing inside each modal dialog the click opens, looking at the open forms
            // every 300 ms.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // The last modal, visible form in OpenForms is taken as the one in front, so a
                // message box shown over the login dialog is answered first.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // Once the answers run out, an update form is left open so it can do its work; any
                // other form is closed.
                if (form == null || (form is UpdateForm && queue.Count == 0))
                    return;
                seen.Add(form.GetType().Name + ": " + TextOf(form).Trim());
                Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : f => f.Close();
                // BeginInvoke runs the answer on the form's thread after this tick handler has
                // returned, not inside it.
                form.BeginInvoke((Action)(() => answer(form)));
            };
            timer.Start();
            try
            {
                PluginRibbonContainer.Instance.OnClickButton(new RibbonControl(id));
            }
            finally
            {
                // Disposing in finally stops the timer even if the click throws, so it cannot
                // answer the forms of a later test.
                timer.Dispose();
            }
            return seen;
        }

        private static Action<Form> LogIn(string password)
        {
            return form =>
            {
                // Controls.Find searches nested controls too; if a field is missing, the [0]
                // throws and the test fails.
                form.Controls.Find("UserName", true)[0].Text = "13800000001";
                form.Controls.Find("Password", true)[0].Text = password;
                ((Button)form.Controls.Find("OkBtn", true)[0]).PerformClick();
            };
        }

        [Fact]
        public void DocumentChecks_RefuseUnsavedReadOnlyAndTooShortDocuments()
        {
            // A new document has never been saved, which brings up the first refusal.
            _word.Word.Documents.Add();
            Assert.Equal(new[] { "Form: 请先保存文档或打开新稿件后重试。确定" }, Click("OneClickCheck"));
            Open("一篇足够长的稿件正文，用来检查只读文件。", readOnly: true);
            Assert.Equal(new[] { "Form: 当前文档为只读文件，请另存为后再操作。确定" }, Click("TxtDuplicate"));
            Open("太短");
            Assert.Equal(new[] { "Form: 当前文档为空或者字符数量过少，无法进行审校。确定" }, Click("TxtDuplicate"));
            // None of the three refused clicks reached the plug-in.
            Assert.Empty(_spy.Clicks);
        }

        [Fact]
        public void ExpiredToken_LogsInAgainSilently_ThenTheValidTokenLetsClicksThrough()
        {
            _server = StartServer(20, "secret");
            Open("一篇足够长的稿件正文，用来检查登录。");
            // A token the server never issued, so the gate has to log in again with the stored
            // password.
            FileSetting.SetSetting("UserLogin", "AuthToken", "expired");
            // No form appears: the login with the stored password happens without the dialog.
            Assert.Empty(Click("AdviceButton"));
            string token = FileSetting.GetSetting("UserLogin", "AuthToken");
            Assert.NotEqual("expired", token);
            Assert.NotEqual("", token);
            Assert.Equal(true, PluginRibbon.VisibleState["Logout"]);

            // A valid token needs no login: with the stored password gone, a login would bring up the dialog.
            FileSetting.SetSetting("UserLogin", "ReviewPass", "");
            Assert.Empty(Click("AdviceButton"));
            // Both clicks passed the gate, the first after the silent login and the second on the
            // stored token.
            Assert.Equal(new[] { "AdviceButton", "AdviceButton" }, _spy.Clicks);
            Assert.Equal(token, FileSetting.GetSetting("UserLogin", "AuthToken"));
        }

        [Fact]
        public void WrongStoredPassword_BringsUpReviewLogin_WhichRefusesAWrongPasswordAndLogsInAKnownUser()
        {
            _server = StartServer(20, "wrong");
            Open("一篇足够长的稿件正文，用来检查登录框。");
            // The answers in order: the login box with a wrong password, the error box that
            // follows, then the login box again with the right password.
            var seen = Click("AdviceButton", LogIn("bad"), f => f.Close(), LogIn("secret"));
            Assert.Equal(3, seen.Count);
            Assert.StartsWith("ReviewLogin: ", seen[0]);
            Assert.StartsWith("Form: 用户名或密码错误。", seen[1]);
            Assert.StartsWith("ReviewLogin: ", seen[2]);
            Assert.Equal(new[] { "AdviceButton" }, _spy.Clicks);
            // After a successful login, the password typed into the box is stored, encrypted.
            Assert.Equal(HardInfoClass.Encrypt("secret"), FileSetting.GetSetting("UserLogin", "ReviewPass"));
            Assert.NotEqual("", FileSetting.GetSetting("UserLogin", "AuthToken"));
        }

        [Fact]
        public void UsedUpDailyQuota_IsRefused()
        {
            // A daily limit of 0 leaves no checks for today.
            _server = StartServer(0, "secret");
            Open("一篇足够长的稿件正文，用来检查每日次数。");
            var seen = Click("TxtDuplicate");
            // Replace drops each pair of spaces from the recorded text, so spacing in the message
            // layout does not affect the comparison; "a  b" becomes "ab".
            Assert.Equal(new[] { "Form: 您每日可使用的审校次数上限为0次（“客户端”与“平台”之和），今日已使用0次，升级为专业版用户即可获得不限次使用权限。确定" }, seen.Select(t => t.Replace("  ", "")));
            Assert.Empty(_spy.Clicks);
        }

        [Fact]
        public void UserWithoutTheLicence_IsBlockedByProductLimited_OrSentToTheFreeCheck()
        {
            _server = StartServer(20, "secret");
            Open("一篇足够长的稿件正文，用来检查专业版权限。");
            var seen = Click("OneClickCheck", f => f.Close());
            Assert.Equal("0", FileSetting.GetSetting("UserLogin", "permission"));
            Assert.Contains("您的账号专业版审校使用权已过期", Assert.Single(seen));
            Assert.StartsWith("PermissionForm: ", seen[0]);

            // The same click again, answered this time with the btChar button, which raises
            // BaseClass.ButtonReview instead of passing the click on.
            Click("OneClickCheck", f => ((Button)f.Controls.Find("btChar", true)[0]).PerformClick());
            Assert.Equal(new[] { "free check" }, _freeChecks);

            // With the user type set to journal, the gate shows JournalPermissionForm instead.
            FileSetting.SetSetting("UserLogin", StringDefinition.UserType, "journal");
            Assert.StartsWith("JournalPermissionForm: ", Assert.Single(Click("OneClickCheck", f => f.Close())));
            Assert.Empty(_spy.Clicks);
        }

        [Fact]
        public void UpdateAfterLogin_FindsTheNewerVersion_UnpacksTheArchive_StartsSetupAndClosesWord()
        {
            _server = StartServer(20, "secret", "2.1.0.1");   // BrabeDex.Main is 2.1.0.0
            Word.Document doc = Open("一篇足够长的稿件正文，用来检查在线升级。");
            string setup = Path.Combine(FileManager.GetWordTemp(), "Setup"), error;
            // IsUpdate must find the newer version; if it does not, its error text becomes the
            // assertion message.
            Assert.True(new UpdateForm(_word.Word).IsUpdate(false, out error), error);
            // The update prompt is answered with its accept button; the UpdateForm that follows
            // gets no answer and is left to run.
            var seen = Click("AdviceButton", f => ((Button)f.AcceptButton).PerformClick());
            Assert.StartsWith("Form: 发现新版本 2.1.0.1，是否立即更新？", Assert.Single(seen));
            // Exactly one setup.exe has been unpacked somewhere under the Setup folder in Word's
            // temp folder.
            Assert.Single(Directory.GetFiles(setup, "setup.exe", SearchOption.AllDirectories));
            // The path of the open document is stored under BeforeUpdateDocPath before Word
            // closes.
            Assert.Equal(doc.FullName, FileSetting.GetSetting("ReviewProperty", StringDefinition.BeforeUpdateDocPath));
            Assert.Equal(0, _word.Word.Documents.Count);
            Assert.Empty(_spy.Clicks);
        }
    }
}
