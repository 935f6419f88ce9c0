/*
 * Keeps one shared container that gathers the ribbon handlers of loaded plugins and answers Office
 * ribbon callbacks by asking those handlers in turn. State queries such as enabled, visible, label
 * and item count take the first handler that gives a real answer. Clicks pass through a chain of
 * checks before they reach the handlers: document format, path and read-only state, password,
 * licensing, word count, login and token checks against the review server, the daily review quota
 * and the account permission. Login results and user details are saved with FileSetting, and later
 * checks read them back from there. Add has to run before Login or a gated click, because those
 * paths reach Word and the ribbon through the plugin that Add stores.
 */
using Microsoft.Office.Core;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BrabeDex.Common;
using Founder.Proofread.Log;
using System.IO;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// Singleton that joins every plugin ribbon and holds the current plugin, which the login and
    /// click checks use to reach the Word application.
    /// </summary>
    public class PluginRibbonContainer//插件容器
    {
        /// <summary>
        /// Stays null until the first read of Instance and is then reused for the life of the
        /// process.
        /// </summary>
        private static PluginRibbonContainer _Instance = null;
        //插件
        public IPlugin _plugin = null;//当前插件
        /// <summary>
        /// Set only in ProductLimited, from the PermissionForm result. While true, ButtonLimit
        /// returns true early, and the click handlers run BaseClass.OnButtonReview instead of the
        /// ribbons' own click handlers, then reset it to false.
        /// </summary>
        private bool clickChar;
        /// <summary>
        /// The user's personal documents folder, resolved once when the class is first used.
        /// </summary>
        public static readonly string pDocFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        /// <summary>
        /// Builds the path Documents\&lt;plugin name&gt;\AppData\ with a trailing separator,
        /// because the joined segment already carries the backslashes.
        /// </summary>
        public static readonly string destPath = Path.Combine(pDocFolder, PluginName._pluginName + "\\AppData\\");
        /// <summary>
        /// Lazy accessor. The first read creates the instance through the private constructor, and
        /// every later read returns that same object.
        /// </summary>
        public static PluginRibbonContainer Instance
        {
            get { 
                if(_Instance==null)//实现单例模式
                {
                    _Instance=new PluginRibbonContainer();
                }
                return _Instance;
            }
           
        }

        /// <summary>
        /// Handlers are asked in insertion order, so for the first-answer queries below an earlier
        /// plugin wins over a later one for the same control.
        /// </summary>
        public List<IPluginRibbon> Ribbons = new List<IPluginRibbon>();//所有的插件对应的业务点

        /// <summary>
        /// Platform-invoke declaration into a native library. The library is loaded only when this
        /// method is first called.
        /// </summary>
        [DllImport("LoginController.dll")]
        public static extern bool CallLoginDialog(IntPtr parent, int a);
        /// <summary>
        /// Private so the only way to get an instance is the Instance property.
        /// </summary>
        private PluginRibbonContainer()
        {
        }
        /// <summary>
        /// Every call replaces _plugin, so the most recently added plugin is the one used for
        /// login, document access and ribbon refresh. _plugin is assigned before the try block, so
        /// a plugin whose GetRibbon throws still becomes current. It contributes no ribbon, and the
        /// exception is only logged.
        /// </summary>
        public void Add(IPlugin plugIn)
        {
            Type _type = plugIn.GetType();
            this._plugin = plugIn;//当前插件对象
            try
            {
                if (plugIn.GetRibbon() != null)
                    Ribbons.Add(plugIn.GetRibbon());
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                
            }
        }
        /// <summary>
        /// Returns the first non-null picture any ribbon gives for the image id, or null when no
        /// ribbon knows it.
        /// </summary>
        public stdole.IPictureDisp FindImage(string imageId)// 加载按钮图片
        {
            
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                stdole.IPictureDisp res = Ribbons[i].FindImage(imageId);
                if (res != null)
                    return res;
            }
            return null;
        }
        /// <summary>
        /// Forwarded to every ribbon without the ButtonLimit checks, so each ribbon has to ignore
        /// controls it does not own.
        /// </summary>
        public void OnClickDialogBoxLauncherBotton(IRibbonControl control)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                Ribbons[i].OnClickDialogBoxLauncherBotton(control);
            }
        }
        /// <summary>
        /// Returns true when the caller may go on. allowDoc comes from ChangeButton and skipLogin
        /// from LoginButtion in ButtonLimit. The checks run in a fixed order: open documents, .doc
        /// format, the Validate switch, skipLogin, and then the server token check.
        /// </summary>
        public bool Login(bool allowDoc, bool skipLogin = false)
        {
            int iNum = this._plugin.GetApplication().CesApplication.Application.Documents.Count;//从插件中找对应的应用程序，应用程序里面存有相应打开的文件
            // With no open document, login is skipped entirely. This also means the following
            // ActiveDocument access is never reached without a document.
            if(iNum == 0)
            {
                return true;
            }
            var fileName = this._plugin.GetApplication().CesApplication.Application.ActiveDocument.FullName;
            // A .doc file blocks the action only when allowDoc is false, which ChangeButton
            // returns for its three listed buttons. The user is then told to save the file as
            // .docx.
            if ( fileName.EndsWith(".doc") && !allowDoc)
            {
                MessageBoxEx.Show("当前文档为doc格式文件，请另存为docx格式文件后操作。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }
            string isValidate = FileSetting.GetSystemSetting("Validate");
            // A Validate system setting equal to "false", in any letter case, turns off token and
            // login checks for every button.
            if (!String.IsNullOrEmpty(isValidate) && isValidate.ToLower().Equals("false"))
            {
                return true;
            }
            // The skip comes after the .doc and Validate checks, so the listed no-login buttons
            // still get the format check.
            if (skipLogin == true)
                return true;
            bool hasCode = false;
            ReviewLogin login = null;
            // TokenFailure codes: 0 means the saved token is valid; -1 means there is no token or
            // it was cleared; -4 means the server rejected it with a message already shown; -2
            // means the server returned another status; -3 means an empty reply or an exception.
            int checkTokenCode = TokenFailure();
            if (checkTokenCode == 0)
            {
                return true;
            }
            else if (-1 == checkTokenCode)
            {
                // First tries a silent login with the saved account and password. hasCode is set
                // by DefaultLogin and passed on to the login dialog.
                bool state = DefaultLogin(ref hasCode);
                if (!state)
                {
                    // 弹出登录框
                    login = new ReviewLogin(this._plugin.GetRibbon(), hasCode);
                    // The loop body runs at most once. After the dialog closes, IsClose true
                    // leaves the loop and login counts as successful, and anything else cancels
                    // the action. If IsExpiry is already false, no dialog is shown.
                    while (login.IsExpiry)
                    {
                        login.ShowDialog();
                        if (login.IsClose)
                        {
                            break;
                        }
                        else
                        {
                            return false;
                        }

                    }
                    login.Close();
                }
            }
            else if (-4 == checkTokenCode)
            {
                // Reached after the server rejected the token with a message. The dialog always
                // opens with hasCode true here.
                login = new ReviewLogin(this._plugin.GetRibbon(), true);
                while (login.IsExpiry)
                {
                    login.ShowDialog();
                    if (login.IsClose)
                    {
                        break;
                    }
                    else
                    {
                        return false;
                    }

                }
                login.Close();
            }
            else if (-2 == checkTokenCode)
            {
                // A status other than 0, 10067 or 10089 from token validation ends up here with a
                // busy-service message.
                MessageBoxEx.Show("网络服务繁忙，请稍后重试。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }
            else
            {
                // The -3 path, meaning an empty reply or a failure while parsing: the user is told
                // the review interface is unreachable.
                MessageBoxEx.Show("审校接口异常，请检查服务器地址或联系客服人员。\r\n联系电话：010-55501234", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }

            // Only reached after a login path succeeded, because a valid token returns earlier. A
            // pending update notice is shown once: Cancel aborts the click, and OK clears the
            // notice, saves the active document and opens the update form.
            if (!String.IsNullOrEmpty(FormHandle.UpdateVerInfo))
            {

                DialogResult dr = MessageBoxEx.Show(FormHandle.UpdateVerInfo, MessageBoxButtons.OKCancel, MessageBoxIcon.Information, false);
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }
                FormHandle.UpdateVerInfo = "";
                // The document is saved before UpdateForm opens, so the update step starts from a
                // saved file.
                this._plugin.GetApplication().CesApplication.Application.ActiveDocument.Save();
                var f = new UpdateForm(this._plugin.GetApplication().CesApplication.Application);
                f.NewStart = true;
                DialogResult dialogResult = f.ShowDialog();
                if (dialogResult == DialogResult.Cancel)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the saved AuthToken against the valiToken endpoint and returns a numeric code
        /// (see Login). Tokens the server rejects are cleared from settings, so the next call
        /// reports -1 without making a request.
        /// </summary>
        private int TokenFailure()
        {
            try
            {
                string token = FileSetting.GetSetting("UserLogin", "AuthToken").Trim();
                if (String.IsNullOrEmpty(token))
                {
                    // An empty token returns -1 without any network call, which sends Login to the
                    // silent credential login.
                    return -1;
                }
                string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/valiToken";
                string paramStr = string.Format("?token={0}", token);
                url = url + paramStr;

                string response = Http.HttpGetRequest(url, 30000, "valiToken");
                if (!String.IsNullOrEmpty(response))
                {
                    JToken responseObj = JsonConvert.DeserializeObject(response) as JToken;
                    // A reply without a status field throws here and ends in the catch below,
                    // giving -3.
                    string status = ((JValue)responseObj["status"]).ToString();
                    if (status.Equals("0"))
                    {
                        return 0;
                    }
                    else if(status.Equals("10067"))
                    {
                        // Status 10067 clears the stored token and returns -1, so Login retries
                        // with saved credentials before showing any dialog.
                        FileSetting.SetSetting("UserLogin", "AuthToken", "");
                        return -1;
                    }
                    //10089状态码需要提示,再弹出登陆框
                    else if (status.Equals("10089"))
                    {
                        // Status 10089 clears the token and shows the server's own message first.
                        // Returning -4 then makes Login open the dialog directly, without trying a
                        // silent login.
                        FileSetting.SetSetting("UserLogin", "AuthToken", "");
                        MessageBoxEx.Show(((JValue)responseObj["message"]).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                        return -4;
                    }
                    else
                    {
                        return -2;
                    }
                }
                else
                {
                    // An empty response body is reported the same way as an exception.
                    return -3;
                }

            }
            catch {

            }
            // Reached only after an exception, because every branch of the try block returns.
            return -3;

        }

        // 默认登录
        private bool DefaultLogin(ref bool hasCode)
        {
            // Silent login with the saved account and password. It returns true only when both the
            // login call and the follow-up user query report status 0. hasCode is set to true only
            // for the status codes in statuss, and Login passes it on to the login dialog.
            bool isJournal = false;
            string type = FileSetting.GetSetting("UserLogin", StringDefinition.UserType);
            // A stored user type of "journal", in any letter case, selects the login2 endpoint and
            // the "journal" source value below.
            if (type.ToLower().Equals("journal"))
            {
                isJournal = true;
            }
            string message = string.Empty;
            // 获取登录账号和密码
            string registNum = FileSetting.GetSetting("UserLogin", "ReviewUser");
            // The password is stored encrypted. It is decrypted here and encrypted again with
            // Encrypt, after trimming, before it goes into the request body.
            string passWord = HardInfoClass.Decrypt(FileSetting.GetSetting("UserLogin", "ReviewPass"));
            if (String.IsNullOrEmpty(registNum.Trim()) || String.IsNullOrEmpty(passWord.Trim()))
            {
                // Missing credentials return false without a request, and hasCode stays false, so
                // Login opens the dialog in its default state.
                return false;
            }
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/login";
            if (isJournal)
            {
                url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/login2";
            }
            if (String.IsNullOrEmpty(url))
            {
                url = "http://gateway.book.example/book-user-provider/user/login";

            }
            // Stores the chosen login URL before the request. It is written again after a
            // successful user query.
            FileSetting.SetSetting("UserLogin", "ReviewLogin", url);

            string httpURL = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/queryUser";
            string httpTipURL = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/userMgr/send/tips";
            string username = HardInfoClass.Encrypt(registNum.Trim());
            string pass = HardInfoClass.Encrypt(passWord.Trim());
            // The machine identifier is lowercased before it is sent.
            string machineId = HardInfoClass.GetUniqueness().ToLower();
            // 将post参数设置
            JObject postPar = new JObject(
                new JProperty("phone", username),
                new JProperty("password", pass),
                new JProperty("source", "client"),
                new JProperty("machineId", machineId),
                new JProperty("clientVer", BaseClass.GetClientVersion()),
                new JProperty("appVer", BaseClass.GetAppVersion())
                );
            if (isJournal)
            {
                // The journal body differs from the default one only in its source value.
                postPar = new JObject(
                new JProperty("phone", username),
                new JProperty("password", pass),
                new JProperty("source", "journal"),
                new JProperty("machineId", machineId),
                new JProperty("clientVer", BaseClass.GetClientVersion()),
                new JProperty("appVer", BaseClass.GetAppVersion())
                );
            }
            // Unlike HttpGetRequest, which takes a numeric value before the label, this post call
            // takes the label third and a numeric value last.
            string responser = Http.HttpPostRequest(url, postPar.ToString(), "login", 3000000);
            if (!string.IsNullOrEmpty(responser))
            {
                try
                {
                    // Any parse error or missing field inside this block is logged, and the method
                    // falls through to return false.
                    JToken responseObj = JsonConvert.DeserializeObject(responser) as JToken;
                    string status = ((JValue)responseObj["status"]).ToString();
                    message = ((JValue)responseObj["message"]).ToString();
                    Logger.LogAppInfo("默认登录到服务器返回状态：" + status + " " + message);
                    // Server statuses that mark the login as needing the dialog with hasCode set.
                    // They are matched as exact strings.
                    string[] statuss = new string[] { "10054", "10056", "10044", "10087", "10091" };
                    if (status.Equals("0"))
                    {
                        // On success the token, the user name and, when present, the end time are
                        // saved before the extra tip and user queries. So the token stays stored
                        // even if a later step makes this method return false.
                        string authToken = ((JValue)responseObj["data"]["authToken"]).ToString();
                        FileSetting.SetSetting("UserLogin", "AuthToken", authToken);
                        FileSetting.SetSetting("UserLogin", "userName", ((JValue)responseObj["data"]["userName"]).ToString());
                        if (responseObj["data"]["reviewEndTime"] != null)
                        {
                            FileSetting.SetSetting("UserLogin", "EndTime", ((JValue)responseObj["data"]["reviewEndTime"]).ToString());
                        }
                        string userId = string.Empty;
                        if (responseObj["data"]["userId"] != null)
                        {
                            userId = ((JValue)responseObj["data"]["userId"]).ToString();
                        }
                        //保存升级提示相关信息
                        FormHandle.LoginUpdateTip(responseObj["data"]["updateTip"], responseObj["data"]["message"]);

                        // GetUserTip returns "-1" when the tip request gets no reply, which fails
                        // the whole silent login. A non-empty text is a server notice, which is
                        // shown in the permission form that matches the user type.
                        string userTip = GetUserTip(httpTipURL);
                        if (userTip.Equals("-1"))
                        {
                            return false;
                        }
                        else if (!string.IsNullOrEmpty(userTip))
                        {
                            if (FileSetting.GetUserType() == "journal")
                            {
                                JournalPermissionForm permissionForm = new JournalPermissionForm(userTip, false);
                                permissionForm.ShowDialog();
                            }
                            else
                            {
                                PermissionForm permissionForm = new PermissionForm(userTip, false);
                                permissionForm.ShowDialog();
                            }

                        }
                        // If the login reply had no userId, the query is sent with an empty userId
                        // value.
                        string paramStr = string.Format("?userId={0}", userId);
                        httpURL = httpURL + paramStr;
                        string queryResponse = Http.HttpGetRequest(httpURL, 30000, "query");
                        if (!string.IsNullOrEmpty(queryResponse))
                        {
                            // The user query reuses responseObj, status and message, so the
                            // message logged at the end comes from this reply when it is reached.
                            responseObj = JsonConvert.DeserializeObject(queryResponse) as JToken;
                            status = ((JValue)responseObj["status"]).ToString();
                            message = ((JValue)responseObj["message"]).ToString();
                            if (status.Equals("0"))
                            {
                                FileSetting.SetSetting("UserLogin", "userId", ((JValue)responseObj["data"]["id"]).ToString());
                                FileSetting.SetSetting("UserLogin", "roleId", ((JValue)responseObj["data"]["roleId"]).ToString());
                                // orgName is read from a nested org object, and a missing object
                                // throws into the catch below.
                                FileSetting.SetSetting("UserLogin", "orgName", ((JValue)responseObj["data"]["org"]["orgName"]).ToString());
                                FileSetting.SetSetting("UserLogin", "orgId", ((JValue)responseObj["data"]["orgId"]).ToString());
                                FileSetting.SetSetting("UserLogin", "ReviewLogin", url);
                                if (responseObj["data"]["reviewLevel"] != null)
                                {
                                    FileSetting.SetSetting("UserLogin", "permission", ((JValue)responseObj["data"]["reviewLevel"]).ToString());
                                }
                                // The login moment is saved as local time in the current culture's
                                // default string format. After that, RenderMenu swaps the login
                                // entries for logout entries before true is returned.
                                FileSetting.SetSetting("UserLogin", "date", DateTime.Now.ToLocalTime().ToString());

                                //需要重新获取菜单
                                RenderMenu();
                                return true;
                            }
                        }


                    }
                    else if (statuss.Contains(status))
                    {
                        hasCode = true;
                    }
                }
                catch (Exception ie)
                {
                    Logger.LogException(ie);
                }
                
            }
            // message is still empty when the server gave no response, and so is what gets logged.
            Logger.LogAppInfo(message);
            return false;
        }

        /// <summary>
        /// Returns "-1" when there is no response, an empty string when the status is "0", and
        /// otherwise the server's message. Parse errors are not caught here and propagate to
        /// DefaultLogin's catch.
        /// </summary>
        private string GetUserTip(string url)
        {
            string response = Http.HttpGetRequest(url, 30000, "getTip");
            if (string.IsNullOrEmpty(response))
            {
                return "-1";
            }
            JToken responseObj = JsonConvert.DeserializeObject(response) as JToken;
            if (((JValue)responseObj["status"]).ToString().Equals("0"))
            {
                return string.Empty;
            }
            else
            {
                return ((JValue)responseObj["message"]).ToString();
            }
        }


        //渲染菜单
        private void RenderMenu()
        {

            // The user type picks which pair of menu keys to change. Journal users have their own
            // Login_J and Logout_J entries.
            if (FileSetting.GetUserType() != "journal")
            {
                PluginRibbon.VisibleState["Logout"] = true; //渲染退出菜单
                PluginRibbon.VisibleState["Login"] = false;
            }
            else
            {
                PluginRibbon.VisibleState["Logout_J"] = true; //渲染退出菜单
                PluginRibbon.VisibleState["Login_J"] = false;
            }

            // Hands null to the current plugin ribbon's InvalidateControl after changing the
            // visibility flags, so the ribbon can read the new login state.
            this._plugin.GetRibbon().InvalidateControl(null);


        }
        /// <summary>
        /// Returns true to block the click. The first reason is that the button is one of the
        /// listed review actions and the active document reports ReadOnly. The second is that
        /// reading the document throws, and then any button is blocked; if the error text contains
        /// "命令失败" (command failed), ErrMsg is set to a message that Office is not licensed.
        /// </summary>
        private bool PowerButton(string buttonName, ref string ErrMsg)  //wps文档加密打开审校报错问题
        {
            bool isFlag = false;
            try
            {
                string[] docParameters = new string[] { "ManuscriptStyle", "TxtDuplicate", "beginReviser", "Discipline", "Historytime", "Citation", "DupCheck", "SerialCheck", "KnowledgeCheck", "FormatCheck", "CorrigendumButton", "ClearMark" };
                string[] moreParameters = new string[] { "Fullshaped", "Thousands", "Unit", "MultFunction", "Knowledge", "Format" };
                string[] jourParameters = new string[] { "JourManuscriptStyle", "JourSerialCheck" };
                bool IsReadOnly = this._plugin.GetApplication().CesApplication.Application.ActiveDocument.ReadOnly;
                var parameters = docParameters.Concat(moreParameters).Concat(jourParameters).ToArray();
                if (parameters.Contains(buttonName) && IsReadOnly != false)
                {
                    isFlag = true;
                }
                else
                {
                    isFlag = false;
                }
            }
            catch (Exception e)
            {
                if (e.Message.Contains("命令失败"))
                {
                    ErrMsg = "当前office未授权，请授权后再处理。";
                }
                isFlag = true;
                Logger.LogException(e);
            }
            return isFlag;
        }
        /// <summary>
        /// Checks the file-system read-only attribute of the document's path. Any exception from
        /// FileInfo, for example on a path it rejects, is logged and treated as read-only, which
        /// blocks the click.
        /// </summary>
        private bool IsFileArrtReadOnly(string FileName)
        {
            bool isFlag = false;
            try
            {
                FileInfo fileInfo = new FileInfo(FileName);
                isFlag = fileInfo.IsReadOnly;
            }
            catch (Exception e)
            {
                isFlag = true;
                Logger.LogException(e);
            }
            return isFlag;
        }

        /// <summary>
        /// Returns true to block the click, with type 0 for fewer than 10 words and type 1 for more
        /// than 800000. Only the listed review buttons are checked. The count uses Word's word
        /// statistic with footnotes and endnotes included, because the optional argument is true.
        /// Examples: 9 gives type 0, 800001 gives type 1, and 10 or 800000 pass. Exceptions are
        /// logged and let the click through.
        /// </summary>
        private bool CharacterLimit(string buttonName, out int type)  // 字符数量限制
        {
            type = -1;
            try
            {
                string[] docParameters = new string[] { "ManuscriptStyle", "TxtDuplicate", "beginReviser", "MultFunction", "Knowledge", "Format" };
                string[] numParameters = new string[] { "Discipline", "Historytime","Citation" };
                string[] moreWordParameters = new string[] { "Fullshaped", "Thousands", "Unit" };
                string[] jourParameters = new string[] { "JourManuscriptStyle", "JourSerialCheck" };
                string[] parameters = docParameters.Concat(numParameters).Concat(moreWordParameters).Concat(jourParameters).ToArray();
                if (!parameters.Contains(buttonName))
                {
                    return false;
                }
                Microsoft.Office.Interop.Word.WdStatistic stat = Microsoft.Office.Interop.Word.WdStatistic.wdStatisticWords;
                object optional = true;
                long num = this._plugin.GetApplication().CesApplication.Application.ActiveDocument.ComputeStatistics(stat, ref optional);
                if (10 > num)
                {
                    type = 0;
                    return true;
                }

                if (num > 800000)
                {
                    type = 1;
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// Returns false only for the three listed buttons. ButtonLimit passes this as allowDoc, so
        /// a .doc file is rejected in Login only for those buttons.
        /// </summary>
        private bool ChangeButton(string buttonName)  // 根据按钮名判断是否需要改变按钮状态
        {
            string[] parameters = new string[] { "ClearMark", "ImageSpecialToggleButton", "FormRecognition" };
            if (!parameters.Contains(buttonName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false for the listed buttons. ButtonLimit negates the result into skipLogin, so
        /// for example Forward gives LoginButtion false, skipLogin true, and no token check. Every
        /// other button gives skipLogin false and needs a valid login.
        /// </summary>
        private bool LoginButtion(string buttonName)  // 根据登录状态
        {
            string[] parameters = new string[] { "Backward", "Forward"};
            string[] parameters1 = new string[] { "WebSearch1", "WebSearch2"};
            string[] parameters2 = new string[] { "AnswerSign", "GenerateReviewText", "GenerateHeimaReviewText", "SplitWord", "MutiGenerateReviewText", "MutiGenerateEndNoteText", "MutiWordToPdf", "MutiBookList" };
            string[] allparameters = parameters.Concat(parameters1).Concat(parameters2).ToArray();

            if (!allparameters.Contains(buttonName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true to block the click. This happens only when the button is outside both lists
        /// and neither orgId nor permission is "1". Journal users always see the form and are
        /// blocked. Other users are blocked unless the form reports clickChar, which returns false
        /// and leaves clickChar set for the click handlers.
        /// </summary>
        private bool ProductLimited(string buttonName)  // 次数限制
        {
            string[] loginCongParameters = new string[] { "beginReviser", "ClearMark", "CorrigendumButton", "WebSearch2", "WebSearch1", "AdviceButton", "MachineUpLoadToServer" };
            string[] proCongParameters = new string[] { "AnswerSign", "GenerateReviewText", "GenerateHeimaReviewText", "SplitWord", "MutiGenerateReviewText", "MutiGenerateEndNoteText", "MutiWordToPdf", "MutiBookList" };
            string permission = FileSetting.GetSetting("UserLogin", "permission");
            string orgId = FileSetting.GetSetting("UserLogin", "orgId");
            string[] parameters = loginCongParameters.Concat(proCongParameters).ToArray();
            // Example: a button outside both lists, with orgId "5" and permission "0", shows the
            // form. The same button with permission "1" passes without a form.
            if (!parameters.Contains(buttonName) && !("1".Equals(orgId)) && !"1".Equals(permission))
            {
                if (FileSetting.GetUserType() == "journal")
                {
                    JournalPermissionForm permissionForm = new JournalPermissionForm("", false);
                    permissionForm.ShowDialog();
                    return true;
                }
                else
                {
                    PermissionForm permissionForm = new PermissionForm("", true);
                    permissionForm.ShowDialog();
                    clickChar = permissionForm.clickChar;
                    if (clickChar)
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs only for the MultFunction button. It first seeds default review-item settings that
        /// match the user type if they are missing, then shows a one-time notice listing the
        /// selected check items.
        /// </summary>
        private void MultFunctionTip(string buttonName)
        {
            if (!buttonName.Equals("MultFunction"))
            {
                return;
            }
            if (string.IsNullOrEmpty(FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsKey)))
            {
                // The general item list is written first and overwritten for journal users, so
                // both user types end up with a non-empty ItemsKey.
                FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsKey, StringDefinition.proofreadItemsStr);
                string type = FileSetting.GetUserType();
                if (type.ToLower().Equals("journal"))
                {
                    FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsKey, StringDefinition.jourProofreadItemsStr);
                }
            }
            string userType = FileSetting.GetUserType();
            if (userType.ToLower().Equals("journal") && string.IsNullOrEmpty(FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsCheckKey)))
            {
                FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsCheckKey, StringDefinition.jourCheckProofStr);
            }
            else if (string.IsNullOrEmpty(FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsCheckKey)))
            {
                FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsCheckKey, StringDefinition.checkProofStr);
            }
            string checkItems = FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsCheckKey);
            string tip = FileSetting.GetSetting("ReviewProperty", "MultFunctionAlreadyTip");
            // The notice appears only until MultFunctionAlreadyTip is saved as "True", which
            // happens only when there are check items to list. Their stored "|" separators are
            // shown as the Chinese enumeration comma.
            if (string.IsNullOrEmpty(tip) || !tip.ToLower().Equals("true"))
            {
                if (!string.IsNullOrEmpty(checkItems))
                {
                    string msg = string.Format("当前“一键审校”审校项目包括“{0}”，您可在“设置”中对审校项进行重新设置，并可在“审校结果”中查看结果。", checkItems.Replace("|", "、"));
                    MessageBoxEx.Show(msg, "一键审校", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    FileSetting.SetSetting("ReviewProperty", "MultFunctionAlreadyTip", "True");
                    return;
                }
            }
            // An empty check-item list is reported on every click, because no flag is saved for
            // it.
            if (string.IsNullOrEmpty(checkItems))
            {
                string msg = string.Format("当前“一键审校”选择的审校项目为空，请在“设置”中进行重新设置。");
                MessageBoxEx.Show(msg, "一键审校", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

        }

        /// <summary>
        /// Returns false only when the server reports that the daily quota is used up, and message
        /// then holds the quota text. Buttons outside the list, empty replies, non-zero statuses
        /// and exceptions all return true. The error text set first is never shown by ButtonLimit,
        /// because ButtonLimit shows message only on false.
        /// </summary>
        private bool GetReviewLimit(string buttonName, ref string message)
        {
            try
            {
                string[] nameNumParameters = new string[] { "MultFunction", "beginReviser", "TxtDuplicate", "ManuscriptStyle", "JourManuscriptStyle", "Knowledge", "Format" };
                if (!nameNumParameters.Contains(buttonName))
                {
                    return true;
                }
                message = "审校接口异常，请检查服务器地址或联系客服人员。\r\n联系电话：010-55501234";
                string httpURL = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/getUserReviewLimit";
                string response = Http.HttpGetRequest(httpURL, 30000, "getUserReviewLimit");
                if (!string.IsNullOrEmpty(response))
                {
                    JToken responseObj = JsonConvert.DeserializeObject(response) as JToken;
                    if (((JValue)responseObj["status"]).ToString().Equals("0"))
                    {
                        int maxLimit = 200;
                        // int.TryParse writes 0 when parsing fails, so an unparsable maxLimit
                        // gives 0 rather than the initial 200, and the remaining count falls to 0
                        // or below.
                        int.TryParse(((JValue)responseObj["data"]["maxLimit"]).ToString(), out maxLimit);
                        int usedCount = 0;
                        int.TryParse(((JValue)responseObj["data"]["usedCount"]).ToString(), out usedCount);
                        int num = maxLimit - usedCount;
                        string key = FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsCheckKey);
                        var checkItems = BaseClass.GetError(key);
                        // MultFunction runs one review per selected check item, so it needs that
                        // many remaining uses. With maxLimit 200 and usedCount 195, num is 5: six
                        // check items block MultFunction, while a single-review button passes
                        // because num is at least 1.
                        if (("MultFunction".Equals(buttonName) && checkItems.Count > num) || num < 1)
                        {
                            message = string.Format("您每日可使用的审校次数上限为{0}次（“客户端”与“平台”之和），今日已使用{1}次，升级为专业版用户即可获得不限次使用权限。  ", maxLimit, usedCount);
                            return false;
                        }
                        return true;
                    }
                }

            }
            catch { }
            return true;
        }

        /// <summary>
        /// Runs every pre-click check in order and returns false as soon as one fails, usually
        /// after showing a message. The order is path and format, read-only and licensing,
        /// password, word count, path length, WPS repair, login, daily quota, and then permission.
        /// Settings such as the application name and version are written before login, so they are
        /// recorded even when login later fails.
        /// </summary>
        private bool ButtonLimit(IRibbonControl control)
        {
            var fileName = this._plugin.GetApplication().CesApplication.Application.ActiveDocument.FullName;
            // A document with no extension in its full name, such as one never saved, is refused
            // before any other check.
            if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
            {
                MessageBoxEx.Show("请先保存文档或打开新稿件后重试。", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                return false;
            }
            if (fileName.Contains("https://"))
            {
                MessageBoxEx.Show("暂不支持oneDrive文件夹内审校，请拷贝到其它文件夹后重试。", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                return false;
            }
            // The extension check ignores letter case, so .DOCX passes here. Login may still
            // refuse .doc for some buttons.
            if (!Path.GetExtension(fileName).ToLower().Equals(".doc") && !Path.GetExtension(fileName).ToLower().Equals(".docx"))
            {
                MessageBoxEx.Show("当前文档格式无法处理，请另存为“.docx”格式后重试。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }
            string ErrMsg = string.Empty;
            //验证office授权问题
            if (PowerButton(control.Id, ref ErrMsg) || IsFileArrtReadOnly(this._plugin.GetApplication().CesApplication.Application.ActiveDocument.FullName))
            {
                if (!string.IsNullOrEmpty(ErrMsg))
                {
                    MessageBoxEx.Show(ErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                }
                else
                {
                    MessageBoxEx.Show("当前文档为只读文件，请另存为后再操作。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                }
                return false;
            }
            //验证是否为密文文档
            if (WordProccess.HasPassword(this._plugin.GetApplication().CesApplication.Application.ActiveDocument))
            {
                MessageBoxEx.Show("当前文档为加密文档，请取消密码保护后再审校。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }
            //验证文档是否受限，office未授权
            if (WordProccess.OverdueVerification(this._plugin.GetApplication().CesApplication.Application.ActiveDocument))
            {
                MessageBoxEx.Show("当前office未授权，请授权后再处理。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }
            int type = -1;
            if (CharacterLimit(control.Id, out type))
            {
                if (type == 0)
                {
                    MessageBoxEx.Show("当前文档为空或者字符数量过少，无法进行审校。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                }
                else
                {
                    MessageBoxEx.Show("当前文档字符总数超过80万个，无法进行审校。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                }
                return false;
            }
            // FullName includes the folder, so the 200-character limit applies to the whole path,
            // not just the file name.
            if (fileName.Length > 200)
            {
                MessageBoxEx.Show("当前稿件名称超过200字符，无法进行审校，请修改稿件名称。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }
            //获取wps还是office
            if (WordProccess.IsWPSApplication(this._plugin.GetApplication().CesApplication.Application))
            {
                FileSetting.SetSetting(StringDefinition.SystemPropertyKey, "ApplicationName", "wps");
            }
            else
            {
                FileSetting.SetSetting(StringDefinition.SystemPropertyKey, "ApplicationName", "word");
            }
            //注册表修复机制
            if (WordProccess.WpsOpenModelRepair())
            {
                //wps注册表修复后防止意外发生，保守重启
                return false;
            }

            try
            {
                // Build is read first, and if it throws, Version is saved instead.
                FileSetting.SetSetting(StringDefinition.SystemPropertyKey, "ApplicationVersion", this._plugin.GetApplication().CesApplication.Application.Build);
            }
            catch
            {
                FileSetting.SetSetting(StringDefinition.SystemPropertyKey, "ApplicationVersion", this._plugin.GetApplication().CesApplication.Application.Version);
            }
            //登录验证
            if (!Login(ChangeButton(control.Id), !LoginButtion(control.Id)))
            {
                return false;
            }
            string message = string.Empty;
            if (!GetReviewLimit(control.Id, ref message))
            {
                MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                return false;
            }
            //验证权限次数
            if (ProductLimited(control.Id))
                return false;

            // After the permission form sets clickChar, the tip and pane cleanup are skipped and
            // the caller runs BaseClass.OnButtonReview instead of the ribbon handlers.
            if (clickChar)
            {
                return true;
            }

            //一键审校打开设置时执行赋值默认操作
            MultFunctionTip(control.Id);

            // The listed controls keep existing task panes. Every other gated button removes the
            // panes of this document and of closed documents before its handler runs.
            string[] parameters = new string[] { "WordSea", "WebSearch2", "WebSearch1", 
                                                "OnlineReview", "MachineUpLoadToServer", "AddWord", "WordManagement",
                                                "ArtificialMarkers", "MultTxtDuplicate", "NameSortButton", "ClearMarkers",
                                                "Login", "Logout", "UserSet", "SubjectButton", "HelpButton", "AdviceButton", "FindVersionButton" };
            if (!parameters.Contains(control.Id))
            {
                this._plugin.GetApplication().CesApplication.RemoveDocPanes(fileName);
                this._plugin.GetApplication().CesApplication.RemoveCloseDocPanes();
            }

            return true;
        }

        /// <summary>
        /// Toggle buttons always go through ButtonLimit, with no exempt list. A pending clickChar
        /// sends the click to BaseClass.OnButtonReview instead of the ribbons and clears the flag.
        /// </summary>
        public void OnClickToggleBotton(IRibbonControl control, bool pressed)
        {
            if (!ButtonLimit(control))
                return;
            if (clickChar)
            {
                clickChar = false;
                BaseClass.OnButtonReview();
                return;
            }
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                Ribbons[i].OnClickToggleBotton(control, pressed);
            }
        }
        /// <summary>
        /// Selection actions are forwarded to every ribbon without the checks in ButtonLimit.
        /// </summary>
        public void OnAction(IRibbonControl control, string selectedId, int selectedIndex)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                Ribbons[i].OnAction(control, selectedId, selectedIndex);
            }
        }
        public void OnClickButton(IRibbonControl control)
        {
            try
            {
                // Login, logout, user settings, help, version and subject buttons skip
                // ButtonLimit, so they work without a saved document or a login.
                string[] parameters = new string[] { "Login", "Login_J", "Logout", "Logout_J", "UserSet","HelpButton", "FindVersionButton","SubjectButton" };
                if (!parameters.Contains(control.Id) && !ButtonLimit(control))
                {
                    return;
                }
                
                try
                {
                    // Failure to bring the application to the front is logged and does not stop
                    // the click.
                    this._plugin.GetApplication().CesApplication.Application.Activate();
                }
                catch (Exception e)
                {
                    Logger.LogException(e);    
                }
                
                // A clickChar left by ProductLimited sends this click to BaseClass.OnButtonReview
                // instead of the ribbons, and the flag is reset so the next click is dispatched
                // normally.
                if (clickChar)
                {
                    clickChar = false;
                    BaseClass.OnButtonReview();
                }
                else
                {
                    clickChar = false;
                    for (int i = 0; i < Ribbons.Count(); i++)
                    {
                        Ribbons[i].OnClickButton(control);
                    }
                }
               
            }
            catch(Exception e)
            {
                Logger.LogException(e);
            }
        }

        /// <summary>
        /// The first ribbon that returns a non-null value decides. A control no ribbon answers for
        /// is reported as disabled.
        /// </summary>
        public bool? GetEnabled(IRibbonControl control)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                bool? boo = Ribbons[i].GetEnabled(control);
                if (boo != null)
                {
                    return boo;
                   
                }
            }
            return false;
            
        }

        /// <summary>
        /// Same first-answer rule as GetEnabled, so a control no ribbon answers for is hidden.
        /// </summary>
        public bool? GetVisible(IRibbonControl control)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                bool? boo = Ribbons[i].GetVisible(control);
                if (boo != null)
                {
                    return boo;
                  
                }
            }
            return false;
           
        }
        /// <summary>
        /// Unlike the other queries, this one does not stop at the first non-null answer. It
        /// returns true if any ribbon reports true, and false otherwise.
        /// </summary>
        public bool? GetPressed(IRibbonControl control)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                bool? flag = Ribbons[i].GetPressed(control);
                if (flag == true && flag!=null)
                {
                    return true;
                   
                }
            }
            return false;
        }

        /// <summary>
        /// -1 means the ribbon does not handle this control. The first other value is returned, and
        /// -1 comes back when no ribbon claims the control.
        /// </summary>
        public int GetItemCount(IRibbonControl control)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                int count = Ribbons[i].GetItemCount(control);
                if (count != -1)
                {
                    return count;
                }

            }
            return -1;
        }

        /// <summary>
        /// Uses the same -1 convention as GetItemCount.
        /// </summary>
        public int GetSelectedItemIndex(IRibbonControl control)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                int num = Ribbons[i].GetSelectedItemIndex(control);
                if (num != -1)
                {
                    return num;
                }

            }
            return -1;
        }

        /// <summary>
        /// null means the ribbon has no label for the control. The first non-null label wins.
        /// </summary>
        public string GetLabel(IRibbonControl control)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                string str = Ribbons[i].GetLabel(control);
                if (str != null)
                {
                    return str;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first non-null label for the item at index, or null when no ribbon provides
        /// one.
        /// </summary>
        public string GetItemLabel(IRibbonControl control, int index)
        {
            for (int i = 0; i < Ribbons.Count(); i++)
            {
                string str = Ribbons[i].GetItemLabel(control, index);
                if (str != null)
                {
                    return str;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first added ribbon is asked for item ids, and null is returned when no ribbon
        /// has been added.
        /// </summary>
        public string GetItemID(IRibbonControl control, int index)
        {
            if (Ribbons.Count() > 0)
            {
                return Ribbons[0].GetItemID(control, index);
            }
            return null;
        }
    }
}
