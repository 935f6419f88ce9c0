/*
 * Runs the platform-account login dialog. The constructor copies the login config, fills in the
 * saved phone number and tenant host, and lays the fields out for the screen DPI and the stored
 * user type. OkBtn_Click posts encrypted credentials, then stores the returned token and user
 * profile through FileSetting, and closes with IsClose set. Each text box holds its own
 * placeholder text, which the Click, Leave and TextChanged handlers swap in and out, so validation
 * compares against those literals. The register and forgot-password links build a web URL from the
 * configured host and open it in a cached or newly found browser.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrabeDex.Common;
using Founder.Proofread.Log;
using Newtonsoft.Json;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.IO;

namespace BrabeDex.Plugin.Core
{
    public partial class ReviewLogin : Form
    {
        /// <summary>
        /// 更新提示信息
        /// </summary>
        public string _updateVerInfo = "";

        /// <summary>
        /// Read-only view of the public field above. Nothing in this class assigns the field; the
        /// login flow writes its update message to FormHandle.UpdateVerInfo instead.
        /// </summary>
        public string UpdateVerInfo { get { return _updateVerInfo; } }

        /// <summary>
        /// Set by TokenFailure. When true, the constructor fills in saved values and runs the
        /// layout passes.
        /// </summary>
        public bool IsExpiry = false;
        /// <summary>
        /// Set just before each Close() that ends a login, either on success or on status 10095.
        /// Login_FormClosing forces DialogResult to Cancel on every close, so this flag, not
        /// DialogResult, is what marks those outcomes.
        /// </summary>
        public bool IsClose = false;
        /// <summary>
        /// Whether the SMS code row is shown. It decides if the typed code is appended to the login
        /// URL. SetSendSMS keeps it equal to the row's visibility.
        /// </summary>
        private bool _code = false;
        /// <summary>
        /// Set by GetUserType. It switches the login endpoint, the password hashing, the "source"
        /// value and the forgot-password flow.
        /// </summary>
        private bool _isJournalUser = false;
        private IPluginRibbon _pluginRibbon;
        /// <summary>
        /// Vertical DPI scale relative to 96. Every computed Y offset and the form height are
        /// multiplied by it.
        /// </summary>
        private float _scaleY = 1;

        /// <summary>
        /// PDF客户端登录（没有功能区）
        /// </summary>
        public ReviewLogin(bool hasRibbon, bool hasCode) : this((IPluginRibbon)null, hasCode) { }

        public ReviewLogin(IPluginRibbon ribbon, bool hasCode = false) {
            InitializeComponent();
            this._pluginRibbon = ribbon;
            // Runs before TokenFailure and before every GetSetting read below, so those reads come
            // from the copied login config.
            FileSetting.CopyLoginConfig(FileSetting.destPath);// 拷贝用户配置文件
            TokenFailure();
            // Only on this path are the saved values loaded, and only here are the DPI scale and
            // the layout passes applied.
            if (IsExpiry) {
                this._code = hasCode;
                string _reviewUser = FileSetting.GetSetting("UserLogin", "ReviewUser");
                if (!string.IsNullOrEmpty(_reviewUser)) {
                    UserName.Text = _reviewUser;
                    UserName.ForeColor = Color.Black;
                }
                // The same local variable is reused for the saved tenant host, which is loaded
                // into hostName.
                _reviewUser = FileSetting.GetSetting("UserLogin", "JournalHost");
                if (!string.IsNullOrEmpty(_reviewUser)) {
                    hostName.Text = _reviewUser;
                    hostName.ForeColor = Color.Black;
                }

                // The password box starts out holding its placeholder, so masking is switched off
                // to show that text plainly. Password_TextChanged turns masking back on as soon as
                // real text is entered.
                Password.UseSystemPasswordChar = false;
                cbUser.Checked = true;

                //计算Y方向上的缩放系数
                Graphics graphics = this.CreateGraphics();
                // Example: at 120 DPI, DpiY / 96 = 1.25. The same scale is later applied to the
                // form height, so 328 × 1.25 = 410.
                _scaleY = graphics.DpiY / 96;

                // The order matters. GetUserType moves UserName first, and SetSendSMS then places
                // every lower control relative to UserName.Bottom.
                GetUserType();
                SetSendSMS(_code);
            }
        }

        /// <summary>
        /// 判断登录是否失效
        /// </summary>
        private void TokenFailure() {
            // An empty or whitespace-only AuthToken marks the login as expired. So does any
            // exception while reading the setting.
            try {
                //token为空，弹出登录窗口
                if (string.IsNullOrEmpty(FileSetting.GetSetting("UserLogin", "AuthToken").Trim())){
                    IsExpiry = true;
                }
            }
            catch (Exception) {
                IsExpiry = true;
            }
            IsExpiry = true;
        }
        /// <summary>
        /// 获取登录类型
        /// </summary>
        private void GetUserType() {
            // Clears the three error labels. In the designer they all start with the same error
            // text, which should not show before the user has tried to log in.
            lbHost.Text = "";
            lbUser.Text = "";
            lbPassWord.Text = "";

            string userType = FileSetting.GetSetting("UserLogin", StringDefinition.UserType);
            // The comparison ignores case, so "Journal" also counts. Both branches hide the
            // tenant-host row and move UserName up into its place at 70 × scale. Journal users
            // additionally lose the register link.
            if (userType.ToLower().Equals("journal")) {
                _isJournalUser = true;
                this.Height = (int)(328 * _scaleY);
                UserName.Location = new Point(UserName.Location.X, (int)(70 * _scaleY));
                hostName.Visible = false;
                lbHost.Visible = false;
                RegisterBtn.Visible = false;
            }
            else {
                this.Height = (int)(328 * _scaleY);
                UserName.Location = new Point(UserName.Location.X, (int)(70 * _scaleY));
                hostName.Visible = false;
                lbHost.Visible = false;
            }
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Login_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkBtn_Click(object sender, EventArgs e) {
            // The tenant-host check applies only while hostName is visible. An empty value and the
            // untouched placeholder are both rejected. Each check sets its error label and returns
            // before any network call.
            if (((string.IsNullOrEmpty(hostName.Text.Trim()) || hostName.Text.Equals("请输入租户域名")) && hostName.Visible)) {
                lbHost.Text = "租户域名不能为空";
                return;
            }

            // The typed host is saved before the phone and password checks, so it is kept even
            // when one of those checks then fails.
            if (hostName.Visible && !string.IsNullOrEmpty(hostName.Text.Trim()) && !hostName.Text.Equals("请输入租户域名")) {
                FileSetting.SetSetting("UserLogin", "JournalHost", hostName.Text.Trim());
            }

            if (string.IsNullOrEmpty(UserName.Text.Trim()) || UserName.Text.Equals("请输入手机号")) {
                lbUser.Text = "手机号不能为空";
                return;
            }

            if ((string.IsNullOrEmpty(Password.Text.Trim()) || Password.Text.Equals("请输入登录密码"))) {
                lbPassWord.Text = "密码不能为空";
                return;
            }
            try {
                FormHandle.UpdateVerInfo = "";
                // The base address comes from ReviewProperty/HttpHost. Journal users post to the
                // login2 endpoint instead.
                string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/login";
                if (_isJournalUser) {
                    url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/login2";
                }
                if (string.IsNullOrEmpty(url)) {
                    url = "http://gateway.book.example/book-user-provider/user/login";
                }
                // The chosen login URL is stored right away. On a successful profile query it is
                // stored again, by which point it may include the code query.
                FileSetting.SetSetting("UserLogin", "ReviewLogin", url);
                string urlpremision = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/queryUser";
                string urlTip = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/userMgr/send/tips";
                // The phone number and password are each passed through HardInfoClass.Encrypt
                // before going into the request body. The machine id is lower-cased.
                string username = HardInfoClass.Encrypt(UserName.Text.Trim());
                string password = HardInfoClass.Encrypt(Password.Text.Trim());
                string machineId = HardInfoClass.GetUniqueness().ToLower();

                Logger.LogAppInfo(string.Format("machineId:{0}",machineId));

                JObject jsonData = new JObject
                {
                    new JProperty("phone", username),
                    new JProperty("password", password),
                    new JProperty("source", "client"),
                    new JProperty("machineId", machineId),
                    new JProperty("clientVer",BaseClass.GetClientVersion()),
                    new JProperty("appVer",BaseClass.GetAppVersion()),
                };



                if (_isJournalUser) {
                    // Journal users send the lower-case MD5 of the password, then encrypted, with
                    // source "journal". This reassigned value is also what gets saved to
                    // ReviewPass on success.
                    password = HardInfoClass.Encrypt(HardInfoClass.Md5Encrypt(Password.Text.Trim()).ToLower());
                    jsonData = new JObject
                    {
                        new JProperty("phone", username),
                        new JProperty("password", password),
                        new JProperty("source", "journal"),
                        new JProperty("machineId", machineId),
                        new JProperty("clientVer",BaseClass.GetClientVersion()),
                        new JProperty("appVer",BaseClass.GetAppVersion()),
                    };
                }
                string code = Code.Text.Trim();
                // The code is added as a query parameter only while the code row is active and the
                // user has replaced its placeholder.
                if (_code == true && !string.IsNullOrEmpty(code) && !code.Equals("请输入验证码")) {
                    string signCode = string.Format("?code={0}", code);
                    url = url + signCode;
                }
                // The timeout argument here is 3000000. The profile, tip and code requests use
                // 30000.
                string data = Http.HttpPostRequest(url, jsonData.ToString(), "login", 3000000);
                if (!string.IsNullOrEmpty(data)) {
                    JToken json = JsonConvert.DeserializeObject(data) as JToken;
                    string status = json["status"].ToString();
                    Logger.LogAppInfo("登录到服务器返回状态：" + status);
                    // Any of these statuses shows the server message and reveals the SMS code row,
                    // so the next attempt can carry a code.
                    string[] codes = { "10054", "10056", "10044", "10087", "10091"};
                    if (status.Equals("0")) {//登录成功
                        // 保存密码
                        if (cbUser.Checked) {
                            FileSetting.SetSetting("UserLogin", "ReviewCheck", "true");
                            FileSetting.SetSetting("UserLogin", "ReviewUser", UserName.Text);
                            FileSetting.SetSetting("UserLogin", "ReviewPass", password);
                        }
                        else {
                            FileSetting.SetSetting("UserLogin", "ReviewCheck", "false");
                            FileSetting.SetSetting("UserLogin", "ReviewUser", string.Empty);
                            FileSetting.SetSetting("UserLogin", "ReviewPass", string.Empty);
                        }
                        // The token is written before the tip and profile requests. If either of
                        // those then fails, the dialog stays open but AuthToken is already set.
                        string authToken = json["data"]["authToken"].ToString();
                        FileSetting.SetSetting("UserLogin", "AuthToken", authToken);
                        FileSetting.SetSetting("UserLogin", "userName", json["data"]["userName"].ToString());
                        if (json["data"]["reviewEndTime"] != null) {
                            FileSetting.SetSetting("UserLogin", "EndTime", json["data"]["reviewEndTime"].ToString());
                        }
                        string _userId = string.Empty;
                        if (json["data"]["userId"] != null) {
                            _userId = json["data"]["userId"].ToString();
                        }
                        // Passes the raw updateTip and message tokens from the login response.
                        // Either may be null if the server leaves it out.
                        FormHandle.LoginUpdateTip(json["data"]["updateTip"], json["data"]["message"]);

                        // "-1" means the tip request got no response and aborts the login here. A
                        // non-empty message opens a modal permission dialog; once it is closed,
                        // the login goes on.
                        string returnUserTip = GetUserTip(urlTip);
                        if (returnUserTip.Equals("-1")) {
                            MessageBoxEx.Show("网络异常，请稍后重试。");
                            return;
                        }
                        else if (!string.IsNullOrEmpty(returnUserTip)) {
                            // Picks the dialog by FileSetting.GetUserType() rather than by
                            // _isJournalUser.
                            if (FileSetting.GetUserType() == "journal")
                            {
                                JournalPermissionForm pm = new JournalPermissionForm(returnUserTip, false);
                                pm.ShowDialog();
                            }
                            else
                            {
                                PermissionForm pm = new PermissionForm(returnUserTip, false);
                                pm.ShowDialog();
                            }
                        }
                        // userId is empty when the login response lacks it, giving the query
                        // "?userId=".
                        string _userParam = string.Format("?userId={0}", _userId);
                        urlpremision = urlpremision + _userParam;

                        string _returnDataTip = Http.HttpGetRequest(urlpremision, 30000, "query");
                        if (!string.IsNullOrEmpty(_returnDataTip)) {
                            // The profile response replaces json. Each field read below must be
                            // present, or the indexer chain throws into the outer catch and shows
                            // the generic failure message.
                            json = JsonConvert.DeserializeObject(_returnDataTip) as JToken;
                            status = json["status"].ToString();
                            if (status.Equals("0")) {
                                FileSetting.SetSetting("UserLogin", "userId", json["data"]["id"].ToString());
                                FileSetting.SetSetting("UserLogin", "roleId", json["data"]["roleId"].ToString());
                                FileSetting.SetSetting("UserLogin", "orgName", json["data"]["org"]["orgName"].ToString());
                                FileSetting.SetSetting("UserLogin", "orgId", json["data"]["orgId"].ToString());
                                FileSetting.SetSetting("UserLogin", "ReviewLogin", url);
                                //记录登录时间
                                FileSetting.SetSetting("UserLogin","date", System.DateTime.Now.ToLocalTime().ToString());
                                if (json["data"]["reviewLevel"] != null) {
                                    FileSetting.SetSetting("UserLogin", "permission", json["data"]["reviewLevel"].ToString());                             
                                }
                                // The ribbon is switched to its logged-in state before the dialog
                                // closes.
                                RenderMenu();

                                IsClose = true;
                                Close();
                            }
                            else {
                                Logger.LogAppInfo(json["message"].ToString());
                                MessageBoxEx.Show(json["message"].ToString());

                            }
                        }
                        else {
                            MessageBoxEx.Show("网络异常，请稍后重试。");
                        }

                    }
                    else if (codes.Contains(status)) {//密码错误限制||当前手机用户被冻结登录
                        Logger.LogAppInfo(json["message"].ToString());
                        MessageBoxEx.Show(json["message"].ToString());
                        SetSendSMS(true);
                    }
                    else if ("10095".Equals(status))
                    {
                        // Status 10095 logs the whole response and hands the server message to
                        // FormHandle.UpdateVerInfo. It then closes with IsClose set, even though
                        // no token was stored on this path.
                        Logger.LogAppInfo(json.ToString());
                        FormHandle.UpdateVerInfo = json["message"].ToString();
                        IsClose = true;
                        Close();
                    }
                    else
                    {
                        Logger.LogAppInfo(json["message"].ToString());
                        MessageBoxEx.Show(json["message"].ToString());
                    }
                }
                else {
                    MessageBoxEx.Show("网络异常，请稍后重试。");
                }
            }
            catch (Exception e1) {
                Logger.LogException(e1);
                MessageBoxEx.Show("登录失败，请修改用户、密码重新登录。");
            }
            // Re-enables the send-code button after each attempt that reaches the request, which
            // undoes the disabling done by CodeBtn_Click. The earlier returns skip this line.
            CodeBtn.Enabled = true;
        }
        /// <summary>
        /// 根据验证参数设置位置
        /// </summary>
        /// <param name="visible"></param>
        private void SetSendSMS(bool visible) {
            // Example with _scaleY = 1.5 and UserName.Bottom = 96: lbUser goes to (int)(96 + 7.5)
            // = 103 and Password to (int)(96 + 37.5) = 133. Each control is placed from the
            // previous one's Bottom, so they must be moved in this order.
            if (visible) {
                lbUser.Location = new Point(lbUser.Location.X, (int)(UserName.Bottom + 5 * _scaleY));
                Password.Location = new Point(Password.Location.X, (int)(UserName.Bottom + 25 * _scaleY));
                lbPassWord.Location = new Point(lbPassWord.Location.X, (int)(Password.Bottom + 5 * _scaleY));
                Code.Location = new Point(Code.Location.X, (int)(Password.Bottom + 25 * _scaleY));
                CodeBtn.Location = new Point(CodeBtn.Location.X, (int)(Password.Bottom + 21 * _scaleY));
                labelRemark.Location = new Point(labelRemark.Location.X, (int)(CodeBtn.Bottom + 7 * _scaleY));
                forget.Location = new Point(forget.Location.X, labelRemark.Location.Y);
                OkBtn.Location = new Point(OkBtn.Location.X, (int)(forget.Bottom + 5 * _scaleY));
                RegisterBtn.Location = new Point(RegisterBtn.Location.X, (int)(OkBtn.Bottom + 5 * _scaleY));
            }
            else {
                // Without the code row, the remark line and the forgot-password link share the
                // same offset below Password. OK and Register follow with wider gaps.
                lbUser.Location = new Point(lbUser.Location.X, (int)(UserName.Bottom + 10 * _scaleY));
                Password.Location = new Point(Password.Location.X, (int)(UserName.Bottom + 30 * _scaleY));
                lbPassWord.Location = new Point(lbPassWord.Location.X, (int)(Password.Bottom + 5 * _scaleY));
                labelRemark.Location = new Point(labelRemark.Location.X, (int)(Password.Bottom + 30 * _scaleY));
                forget.Location = new Point(forget.Location.X, (int)(Password.Bottom + 30 * _scaleY));
                OkBtn.Location = new Point(OkBtn.Location.X, (int)(forget.Bottom + 15 * _scaleY));
                RegisterBtn.Location = new Point(RegisterBtn.Location.X, (int)(OkBtn.Bottom + 8 * _scaleY));
            }
            cbUser.Visible = false;
            Code.Visible = visible;
            CodeBtn.Visible = visible;
            // Keeps _code equal to the row's visibility, so OkBtn_Click appends a code only while
            // the code box can be seen.
            _code = visible;
        }
        /// <summary>
        /// 管理员提示判断
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string GetUserTip(string url) {
            // Returns "-1" when there is no response, empty text for status 0, and the server
            // message otherwise. OkBtn_Click branches on these three results.
            string data = Http.HttpGetRequest(url, 30000, "getTip");
            if (string.IsNullOrEmpty(data)) {
                return "-1";
            }
            JToken json = JsonConvert.DeserializeObject(data) as JToken;
            if (json["status"].ToString().Equals("0")) {
                return string.Empty;
            }
            else {
                return json["message"].ToString();
            }
        }

        /// <summary>
        /// 渲染菜单
        /// </summary>
        private void RenderMenu() {
            // VisibleState is static on PluginRibbon, so these flags are shared by every ribbon
            // instance. The invalidate call then lets the supplied ribbon pick them up.
            PluginRibbon.VisibleState["Logout"] = true;
            PluginRibbon.VisibleState["Login"] = false;
            PluginRibbon.VisibleState["Logout_J"] = true;
            PluginRibbon.VisibleState["Login_J"] = false;
            this._pluginRibbon?.InvalidateControl(null);
        }

        private void RegisterBtn_Click(object sender, EventArgs e) {
            try {
                string host = FileSetting.GetSetting("ReviewProperty", "HttpHost");
                // An IP host is kept whole, port included. For a named host, everything up to and
                // including the first dot is dropped, e.g. "gw.a.b:80" becomes "a.b:80". A host
                // with no dot has IndexOf -1 + 1 = 0, so it is kept unchanged.
                string httpHost = System.Net.IPAddress.TryParse(host.Split(':')[0], out _) ? host : host.Substring(host.IndexOf('.') + 1);// IP地址不去掉第一段
                // The test runs on the original host, so a "dev" or "test" label that was just
                // stripped still triggers the "web." prefix.
                if (host.Contains("dev") || host.Contains("test")) {
                    httpHost = "web." + httpHost;
                }
                string url = "http://" + httpHost + "/#/register";
                if (!string.IsNullOrEmpty(url)) {
                    FileSetting.SetSetting("UserLogin", "OpenRegister", url);
                }
                Logger.LogAppInfo("registerurl:" + url);

                // A cached browser path is used first. Otherwise the first locally found browser
                // is taken and cached for later clicks.
                string defaultBrowser = FileSetting.GetSystemSetting("BrowserPath");
                if (string.IsNullOrEmpty(defaultBrowser)) {
                    Dictionary<string, string> browsers = WordProccess.GetLocalBrowser();
                    if (browsers.Count == 0) {
                        string text = "未找到已安装的浏览器，请检查确认后重试。";
                        MessageBoxEx.Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else {
                        defaultBrowser = browsers.First().Value;
                        FileSetting.SetSystemSetting("BrowserPath", defaultBrowser);
                    }
                }
                // A cached path that no longer exists is deleted, so the next click looks for a
                // browser again.
                if (!System.IO.File.Exists(defaultBrowser)) {
                    string text = string.Format("未找到默认浏览器：{0}，请检查确认后重试打开。", defaultBrowser);
                    MessageBoxEx.Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    FileSetting.DeleteSystemSetting("BrowserPath");
                    return;
                }

                if (!string.IsNullOrEmpty(defaultBrowser)) {
                    // The browser executable is started with the URL as its only argument, in a
                    // maximized window.
                    ProcessStartInfo proStartInfo = new ProcessStartInfo {
                        WindowStyle = ProcessWindowStyle.Maximized,
                        Arguments = url,
                        FileName = defaultBrowser
                    };
                    Process proc = new Process {
                        StartInfo = proStartInfo
                    };
                    proc.Start();
                } else {
                    ProcessStartInfo proStartInfo = new ProcessStartInfo(url) {
                        WindowStyle = ProcessWindowStyle.Maximized,
                    };
                    Process proc = new Process {
                        StartInfo = proStartInfo
                    };
                    proc.Start();
                }

            }catch(Exception e1) {
                MessageBoxEx.Show("打开平台失败，请重试。");
                Logger.LogException(e1);
            }
        }

        /// <summary>
        /// 发送验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CodeBtn_Click(object sender, EventArgs e) {
            // The phone number is encrypted like the login field, then URL-encoded in UTF-8 so it
            // fits into the query string.
            string username = HardInfoClass.Encrypt(UserName.Text.Trim());
            string _url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/getSecuirityCode";
            string signCode = string.Format("?phone={0}&type={1}", HttpUtility.UrlEncode(username, System.Text.Encoding.UTF8), 3);
            string data = Http.HttpGetRequest(_url + signCode, 30000, "code");
            if (!string.IsNullOrEmpty(data)) {
                Logger.LogAppInfo("获取验证码返回参数：" + data);
                JToken json = JsonConvert.DeserializeObject(data) as JToken;
                string status = json["status"].ToString();
                // On success the button stays disabled until the next login attempt re-enables it,
                // which prevents repeated sends in between.
                if (status.Equals("0")) {//成功
                    CodeBtn.Enabled = false;
                }
                else {
                    Logger.LogAppInfo(json["message"].ToString());
                    MessageBoxEx.Show(json["message"].ToString());
                }
            }
            else {//失败
                MessageBoxEx.Show("获取验证码失败，请检查网络环境。");
            }
        }

        private void hostName_TextChanged(object sender, EventArgs e) {
            // Any text change, including one made in code, switches the box to black text.
            // Handlers that set placeholders must therefore set the gray color after setting Text.
            hostName.ForeColor = Color.Black;
        }

        private void UserName_TextChanged(object sender, EventArgs e) {
            UserName.ForeColor = Color.Black;
        }

        private void Password_TextChanged(object sender, EventArgs e) {
            Password.ForeColor = Color.Black;
            // Masking is turned on for every text change, including placeholder assignments. That
            // is why UserName_Click turns it off again right after writing the placeholder.
            Password.UseSystemPasswordChar = true;
        }

        private void Login_FormClosing(object sender, FormClosingEventArgs e) {
            // Runs on every close, including Close() after a successful login, so callers see
            // Cancel in all cases.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 鼠标点击事件测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hostName_Click(object sender, EventArgs e) {
            // Clears the box only if it is empty or still holds the placeholder, so an entered
            // host is kept for editing.
            if (string.IsNullOrEmpty(hostName.Text.Trim()) || hostName.Text.Equals("请输入租户域名")) {
                hostName.Text = "";
            }
            hostName.ForeColor = Color.Black;
            lbHost.Text = "";
        }

        private void UserName_Click(object sender, EventArgs e) {
            // Restores the password placeholder if that box was left empty. Masking is cleared
            // after the Text assignment, because Password_TextChanged has just turned it on.
            if (string.IsNullOrEmpty(Password.Text.Trim())) {
                Password.Text = "请输入登录密码";
                Password.ForeColor = Color.LightGray;
                Password.UseSystemPasswordChar = false;
            }
            if (string.IsNullOrEmpty(UserName.Text.Trim()) || UserName.Text.Equals("请输入手机号")) {
                UserName.Text = "";
            }
            UserName.ForeColor = Color.Black;
            lbUser.Text = "";
        }

        private void Password_Click(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(UserName.Text.Trim())) {
                // Puts the phone placeholder back when the user moves to the password box. The
                // gray color is set after Text because UserName_TextChanged turns the text black.
                UserName.Text = "请输入手机号";
                UserName.ForeColor = Color.LightGray;
            }
            if (string.IsNullOrEmpty(Password.Text.Trim()) || Password.Text.Equals("请输入登录密码")) {
                Password.Text = "";
                Password.ForeColor = Color.Black;
                Password.UseSystemPasswordChar = true;
            }
            lbPassWord.Text = "";
        }

        private void Code_Click(object sender, EventArgs e) {
            // Like the other boxes, the code box is cleared only while it holds its placeholder.
            // Nothing puts the placeholder back after that.
            if (string.IsNullOrEmpty(Code.Text.Trim()) || Code.Text.Equals("请输入验证码")) {
                Code.Text = "";
                Code.ForeColor = Color.Black;
            }
        }
        private void forget_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string host = FileSetting.GetSetting("ReviewProperty", "HttpHost");
                // The web host is derived the same way as in RegisterBtn_Click.
                string httpHost = System.Net.IPAddress.TryParse(host.Split(':')[0], out _) ? host : host.Substring(host.IndexOf('.') + 1);// IP地址不去掉第一段
                if (host.Contains("dev") || host.Contains("test"))
                {
                    httpHost = "web." + httpHost;
                }
                string url = "http://" + httpHost + "/#/forgetpassword";
                // Journal users are routed to their tenant's own page. The tenant URL is looked up
                // by the encrypted phone number on the raw configured host, and the result is
                // saved as JournalHost. A failed lookup or an empty result shows a message and
                // stops.
                if (_isJournalUser == true)
                {
                    string jourHost = FileSetting.GetSetting("UserLogin", "JournalHost");
                    string _url = "http://" + host + "/book-user-provider/user/getTenantUrl";
                    string username = HardInfoClass.Encrypt(UserName.Text.Trim());
                    _url = string.Format("{0}?phone={1}", _url, HttpUtility.UrlEncode(username, System.Text.Encoding.UTF8));
                    string _returnData = Http.HttpGetRequest(_url, 30000, "getTenantUrl");
                    if (!string.IsNullOrEmpty(_returnData))
                    {
                        JToken json = JsonConvert.DeserializeObject(_returnData) as JToken;
                        if (json["status"].ToString().Equals("0") && !string.IsNullOrEmpty(json["data"].ToString()))
                        {
                            jourHost = json["data"].ToString();
                        }
                        else
                        {
                            MessageBoxEx.Show("用户未授权或者不存在！");
                            Logger.LogAppInfo(_returnData);
                            return;
                        }
                    }
                    else
                    {
                        MessageBoxEx.Show("网络异常，请稍后重试。");
                        return;
                    }
                    FileSetting.SetSetting("UserLogin", "JournalHost", jourHost);
                    url = "http://" + jourHost + "/index.html#/forgetPsd";
                }
                if (!string.IsNullOrEmpty(url))
                {
                    FileSetting.SetSetting("UserLogin", "Forget", url);
                }
                Logger.LogAppInfo("Forgetrurl:" + url);

                // Browser selection and launch work as in RegisterBtn_Click, including deleting a
                // cached path that no longer exists.
                string defaultBrowser = FileSetting.GetSystemSetting("BrowserPath");
                if (string.IsNullOrEmpty(defaultBrowser))
                {
                    Dictionary<string, string> browsers = WordProccess.GetLocalBrowser();
                    if (browsers.Count == 0)
                    {
                        string text = "未找到已安装的浏览器，请检查确认后重试。";
                        MessageBoxEx.Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        defaultBrowser = browsers.First().Value;
                        FileSetting.SetSystemSetting("BrowserPath", defaultBrowser);
                    }
                }
                if (!System.IO.File.Exists(defaultBrowser))
                {
                    string text = string.Format("未找到默认浏览器：{0}，请检查确认后重试打开。", defaultBrowser);
                    MessageBoxEx.Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    FileSetting.DeleteSystemSetting("BrowserPath");
                    return;
                }

                if (!string.IsNullOrEmpty(defaultBrowser))
                {
                    ProcessStartInfo proStartInfo = new ProcessStartInfo
                    {
                        WindowStyle = ProcessWindowStyle.Maximized,
                        Arguments = url,
                        FileName = defaultBrowser
                    };
                    Process proc = new Process
                    {
                        StartInfo = proStartInfo
                    };
                    proc.Start();
                }
                else
                {
                    ProcessStartInfo proStartInfo = new ProcessStartInfo(url)
                    {
                        WindowStyle = ProcessWindowStyle.Maximized,
                    };
                    Process proc = new Process
                    {
                        StartInfo = proStartInfo
                    };
                    proc.Start();
                }
            }
            catch(Exception e1)
            {
                MessageBoxEx.Show("打开平台失败，请重试。");
                Logger.LogException(e1);
            }
        }

        private void ReviewLogin_Shown(object sender, EventArgs e)
        {
            // Runs once the form is first shown. It hides the code row and resets _code whatever
            // hasCode was, so a code row is shown later only when a login returns one of the
            // listed statuses.
            SetSendSMS(false);
        }

        private void hostName_Leave(object sender, EventArgs e)
        {
            // An empty box gets its placeholder back. Text is set before the gray color because
            // hostName_TextChanged turns the text black.
            if (string.IsNullOrEmpty(hostName.Text.Trim()))
            {
                hostName.Text = "请输入租户域名";
                hostName.ForeColor = Color.LightGray;
                return;
            }

            try
            {
                // Adds a scheme if there is none so Uri can parse the value, then keeps only the
                // host part. For example, "Abc.D/x" becomes "abc.d". A parse failure leaves the
                // text as typed and shows an error under the box.
                string reviewHost = hostName.Text.Trim().ToLower();
                if (reviewHost.IndexOf("http://") < 0)
                {
                    reviewHost = "http://" + reviewHost;
                }
                Uri url = new Uri(reviewHost);
                hostName.Text = url.Host;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                lbHost.Text = "租户域名解析异常";
                return;
            }
        }
    }
}
