/*
 * Tests the PDF client's settings form, login check, main window and version update against a
 * local review gateway server. PdfServerTest gives each test a fresh plug-in name, and so a fresh
 * settings folder. It starts the gateway on a free loopback port with one user and points the
 * HttpHost setting at it; Dispose stops the server, deletes the folder and restores the name.
 * OnModal returns a running Windows Forms timer that passes the newest modal form to a callback,
 * and the using blocks dispose that timer so it stops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using Newtonsoft.Json.Linq;
using PDFClient;
using Xunit;

namespace Tests
{
    /// <summary>The PDF client's start, login/logout and settings against the gateway stand-in.</summary>
    public class PdfClientTests : PdfServerTest
    {
        /// <summary>
        /// The user string has the form phone:password:name, which the base class splits on ':'.
        /// </summary>
        public PdfClientTests() : base("13800000002:pw2:李四", 7)
        {
        }

        [Fact]
        public void SettingForm_SavesWhatItsBoxesHold_AndShowsItAgain()
        {
            using (var form = new SettingForm())
            {
                form.Show();
                // These controls are named after the items they stand for, so Find uses those
                // names as they stand.
                Find<CheckBox>(form, "格式检查").Checked = true;
                Find<CheckBox>(form, "地名").Checked = false;
                Find<RadioButton>(form, "radioButton3").Checked = true;
                Find<RadioButton>(form, "rbtStrictness_H").Checked = true;
                Find<CheckBox>(form, "cbReviewAuto").Checked = false;
                Find<Button>(form, "butOk").PerformClick();
            }
            // Choosing radioButton3 stores 50 as the duplicate char number, and choosing the H
            // strictness button stores "H".
            Assert.Equal("50", FileSetting.GetSystemSetting("DupCharNumber"));
            Assert.Equal("H", FileSetting.GetSetting("ReviewProperty", "strictness"));
            using (var form = new SettingForm())
            {
                form.Show();
                Assert.True(Find<CheckBox>(form, "格式检查").Checked);
                Assert.False(Find<CheckBox>(form, "地名").Checked);
                // A box left untouched keeps its checked default through the save.
                Assert.True(Find<CheckBox>(form, "引文").Checked);
                Assert.True(Find<RadioButton>(form, "radioButton3").Checked);
                Assert.True(Find<RadioButton>(form, "rbtStrictness_H").Checked);
                Assert.False(Find<CheckBox>(form, "cbReviewAuto").Checked);
            }
        }

        [Fact]
        public void NormalLogin_AsksForLoginWithoutToken_AndPassesWithTheValidOne()
        {
            int asked = 0;
            // Answers the login dialog with a known user; any other modal form is closed.
            using (OnModal(modal =>
            {
                if (modal is ReviewLogin)
                {
                    asked++;
                    Find<TextBox>(modal, "UserName").Text = "13800000002";
                    Find<TextBox>(modal, "Password").Text = "pw2";
                    Find<Button>(modal, "OkBtn").PerformClick();
                }
                else
                {
                    modal.Close();
                }
            }))
            {
                // An empty token makes the first call ask for a login.
                FileSetting.SetSetting("UserLogin", "AuthToken", "");
                Assert.True(new CheckLogin().NormalLogin());
                Assert.Equal(1, asked);
                Assert.Equal("李四", FileSetting.GetSetting("UserLogin", "userName"));
                // The second call uses the token stored by the first, so the dialog count stays at
                // 1.
                Assert.True(new CheckLogin().NormalLogin());
                Assert.Equal(1, asked);
            }
        }

        [Fact]
        public void MainWindow_ShowsStoredUser_LogoutClearsTheLogin_AndCloseSavesTheSize()
        {
            FileSetting.SetSetting("UserLogin", "userName", "李四");
            // A stored name and token make the window open as logged in.
            FileSetting.SetSetting("UserLogin", "AuthToken", "token");
            using (var main = new MainMenus())
            {
                main.Show();
                Label user = Find<Label>(main, "lbUser");
                Button logout = Find<Button>(main, "btOLogout");
                Assert.Equal("登录账号：李四", user.Text);
                logout.PerformClick();
                // After logout, the button offers login again and the label shows the
                // not-logged-in text.
                Assert.Equal("登录", logout.Text);
                Assert.Equal("登录账号：【未登录】", user.Text);
                main.Close();
                // Closing the window stores its size in the PDFPanel system setting in this
                // Width/Height format.
                Assert.Equal(string.Format("Width:{0};Height:{1}", main.Width, main.Height), FileSetting.GetSystemSetting("PDFPanel"));
            }
            // Logout cleared both the token and the name.
            Assert.Equal("", FileSetting.GetSetting("UserLogin", "AuthToken"));
            Assert.Equal("", FileSetting.GetSetting("UserLogin", "userName"));
        }

        [Fact]
        public void VersionButton_UpdatesToTheNewerVersion_StartsSetupAndClosesTheClient()
        {
            // The downloaded setup is expected in the temp folder named after the plug-in name.
            string dllName = PluginName._pluginDllName, setup = Path.Combine(Path.GetTempPath(), PluginName._pluginName);
            PluginName._pluginDllName = "PDFClient.exe";   // as Program.Main
            // The gateway will report this version when the client asks for updates.
            _server.UpdateVersion = "99.9.0.0";
            try
            {
                using (var main = new MainMenus())
                using (OnModal(modal =>
                {
                    // UpdateForm is left open while it does the download; every other modal form
                    // except the version dialog is closed.
                    if (modal is BrabeDex.BusinessLogic.Version) Find<Button>(modal, "btUpdate").PerformClick();
                    else if (!(modal is UpdateForm)) modal.Close();
                }))
                {
                    main.Show();
                    Find<Button>(main, "btHVersion").PerformClick();
                    // The client closes itself after starting setup, so the window is already
                    // disposed when the click returns.
                    Assert.True(main.IsDisposed);
                }
                // Exactly one setup.exe anywhere under that folder.
                Assert.Single(Directory.GetFiles(setup, "setup.exe", SearchOption.AllDirectories));
            }
            finally
            {
                PluginName._pluginDllName = dllName;
                try { Directory.Delete(setup, true); } catch { }
            }
        }
    }

    /// <summary>Shared by the Pdf*Tests: the gateway stand-in on a free loopback port, HttpHost pointed at it, a fresh settings folder.</summary>
    public abstract class PdfServerTest : IDisposable
    {
        private readonly string _pluginName = PluginName._pluginName;
        private readonly string[] _user;
        protected readonly ReviewGateway.ReviewServer _server;
        protected readonly string _host;

        /// <param name="user">"phone:password:name"</param>
        protected PdfServerTest(string user, int dailyLimit)
        {
            // A new name for each test gives a new settings folder.
            PluginName._pluginName = "BrabeDexPdfTest" + Guid.NewGuid().ToString("N");
            int port = OssPeers.FreePort();
            _user = user.Split(':');
            _server = new ReviewGateway.ReviewServer(port, new[] { user }, dailyLimit);
            _server.Start();
            _host = "127.0.0.1:" + port;
            // Set before any test code runs, so requests from the client go to the local server.
            FileSetting.SetSetting("ReviewProperty", "HttpHost", _host);
        }

        public virtual void Dispose()
        {
            _server.Stop();
            try { Directory.Delete(Path.GetDirectoryName(FileSetting.destPath.TrimEnd(Path.DirectorySeparatorChar)), true); } catch { }
            PluginName._pluginName = _pluginName;
        }

        /// <summary>Signs the user in over the user service and stores the token, id and name.</summary>
        protected JToken LogIn()
        {
            // Phone and password are sent through HardInfoClass.Encrypt. The reply's data object
            // supplies the authToken, userId and userName stored below.
            JToken data = JToken.Parse(Http.HttpPostRequest("http://" + _host + "/book-user-provider/user/login",
                new JObject { ["phone"] = HardInfoClass.Encrypt(_user[0]), ["password"] = HardInfoClass.Encrypt(_user[1]) }.ToString(), "login"))["data"];
            FileSetting.SetSetting("UserLogin", "AuthToken", (string)data["authToken"]);
            FileSetting.SetSetting("UserLogin", "userId", (string)data["userId"]);
            FileSetting.SetSetting("UserLogin", "userName", (string)data["userName"]);
            return data;
        }

        /// <summary>Hands each modal form that opens to answer, from a timer as a user would.</summary>
        protected static Timer OnModal(Action<Form> answer)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Takes the newest modal form. The callback runs on every tick for as long as that
                // form stays open, so the callback has to close it or change it.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (modal != null) answer(modal);
            };
            timer.Start();
            return timer;
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            // OfType filters by type after the name search, so a same-named control of another
            // type is skipped rather than failing a cast.
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        protected static IEnumerable<Control> Descendants(Control parent)
        {
            // Yields each control followed by all of its nested controls, depth-first.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
