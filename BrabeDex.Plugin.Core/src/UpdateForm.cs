/*
 * Checks a server for a newer plugin build, shows the result in a dialog and, on request,
 * downloads, unpacks and launches the installer. IsUpdate fills updateStr with the update XML and
 * sets localVersion, serverVersion and rawServerVersion. The Load handler calls IsUpdate only when
 * localVersion was not set beforehand, then reads the same XML for the description. The update
 * button reads UrlPath from that XML, streams the archive through HttpDownload and hands the file
 * to StartUpdate. While a download runs, both buttons are disabled, and the cancel handler uses
 * that state to set isDownloadCancel, which the download loop polls between chunks.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using BrabeDex.Common;
using Founder.Proofread.Log;
using System.IO;
using FrameWork.Common;
using System.Xml;
using System.Reflection;
using System.Net;

namespace BrabeDex.Plugin.Core
{
    public partial class UpdateForm : Form
    {
        /// <summary>
        /// Raw update XML text set by IsUpdate. Load and the update button both parse it, so
        /// IsUpdate must have produced it first; otherwise parsing fails and those handlers end up
        /// in their catch blocks.
        /// </summary>
        private string updateStr;
        private Microsoft.Office.Interop.Word.Application _application;
        public string serverVersion;
        private string rawServerVersion;   // 服务器发布的版本号，忽略时按它保存、检查时与它比较
        /// <summary>
        /// Assembly version with Major and Minor each reduced by one. If a caller assigns it before
        /// the form loads, Load skips the server check entirely.
        /// </summary>
        public string localVersion;
        /// <summary>
        /// Set true only after StartUpdate has launched setup.exe on the path without a Word
        /// application. It stays false on every failure.
        /// </summary>
        public bool setupStarted;
        /// <summary>
        /// Text of the Type node; the value "0" disables the ignore button.
        /// </summary>
        private string serverType;
        /// <summary>
        /// Word or WPS instance. Its active document path is recorded before the update, and it is
        /// quit once setup has started.
        /// </summary>
        public UpdateForm(Microsoft.Office.Interop.Word.Application application)
        {
            InitializeComponent();
            _application = application;
        }
        public UpdateForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// PDF客户端：按钮文字与是否更新后重新启动
        /// </summary>
        public UpdateForm(string updateText, string cancelText, bool newStart) : this()
        {
            UpdateBt.Text = updateText;
            ignoreBt.Text = cancelText;
            _newStart = newStart;
        }

        /// <summary>
        /// Raised while a download runs. HttpDownload checks it once per chunk and clears it again
        /// if the user declines to stop.
        /// </summary>
        bool isDownloadCancel = false;
        bool _newStart = false;
        /// <summary>
        /// When true, the Shown handler starts the download immediately, without waiting for a
        /// click.
        /// </summary>
        public bool NewStart
        {
            get { return _newStart; }
            set { _newStart = value; }
        }
        private void UpdateForm_Load(object sender, EventArgs e)
        {
            try
            {

                string error;
                // The return value and the error text are dropped; only the side effects on the
                // version fields and on updateStr matter for the display.
                if(string.IsNullOrEmpty(localVersion))
                    IsUpdate(false, out error);
                this.Text = PluginName._pluginName;

                

                locallabel.Text = string.Format("当前版本：{0}", localVersion);
                serverLable.Text = string.Format("升级版本：{0}", serverVersion);
                XmlDocument xml = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities referenced
                // by the server text.
                xml.XmlResolver = null;
                xml.LoadXml(this.updateStr);
                // Throws if there is no Explain element. The catch then leaves the two version
                // labels as already set and the description empty.
                string explain = xml.SelectSingleNode(".//Explain").InnerText;
                UpdateVersion.Text = string.Format("本次更新：{0}", explain);
                FileSetting.GetSystemSetting(StringDefinition.AutoUpdateKey);

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void UpdateBt_Click(object sender, EventArgs e)
        {
            try
            {
                // A disabled update button marks a download in progress. cancelBt_Click and
                // ignoreBt_Click test UpdateBt.Enabled to request cancellation instead of closing.
                this.UpdateBt.Enabled = false;
                this.ignoreBt.Enabled = false;
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(this.updateStr);
                string url = xml.SelectSingleNode(".//UrlPath").InnerText;
                Random rd = new Random();
                // The upper bound of Next is exclusive, so the suffix is 100 to 998, giving a name
                // such as setup427.zip.
                int number = rd.Next(100, 999);
                string wordcache = Path.Combine(FileManager.GetWordTemp(), "Setup");
                if (!Directory.Exists(wordcache))
                {
                    Directory.CreateDirectory(wordcache);
                }
                else
                {
                    try
                    {
                        // Leftovers from earlier runs are wiped and the folder is recreated. If
                        // deletion fails, the error is only logged and the download still goes
                        // into whatever folder remains.
                        Directory.Delete(wordcache, true);
                        if (!Directory.Exists(wordcache))
                        {
                            Directory.CreateDirectory(wordcache);
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                }
                string localpath = string.Format("setup{0}.zip", number.ToString());
                string fileName = Path.Combine(wordcache, localpath);
                this.progressLabel.Visible = true;
                this.progressLabel.Text = "下载：0.0%";
                // Returns false both on failure and on user cancellation; isDownloadCancel tells
                // the two apart.
                bool flag = this.HttpDownload(url, fileName, ref this.progressLabel);
                // A confirmed cancel returns without a message; the finally block still closes the
                // form.
                if (!flag && this.isDownloadCancel)
                    return;
                this.progressLabel.Visible = false;
                if (!flag)
                {
                    Logger.LogAppInfo(string.Format("通过Http方式下载文件失败，“{0}”，“{1}",url, fileName));

                    MessageBoxEx.Show(string.Format("升级版本下载失败，请检查网络后重试。", PluginName._pluginName), MessageBoxButtons.OK, MessageBoxIcon.Warning,false);

                    return;
                }
                // Reached only when the download loop finished and the target file exists.
                this.StartUpdate(fileName);

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                MessageBoxEx.Show(string.Format("升级版本下载失败，请检查网络后重试。", PluginName._pluginName), MessageBoxButtons.OK, MessageBoxIcon.Warning, false);

            }
            finally
            {
                // Runs on every path, so the dialog closes after success, failure or cancellation;
                // the buttons are re-enabled afterwards.
                this.Close();
                this.UpdateBt.Enabled = true;
                this.ignoreBt.Enabled = true;
            }


        }

        private void ExitProgram()
        {
            System.Diagnostics.Process thisproc = System.Diagnostics.Process.GetCurrentProcess();
            thisproc.Close();

        }
        #region Http下载
        /// <summary>
        /// 取消升级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelBt_Click(object sender, EventArgs e)
        {
            // The stored pending update version is removed on every cancel, whether or not a
            // download is running.
            this.DialogResult = DialogResult.Cancel;

            FileSetting.DeleteSetting(StringDefinition.SystemPropertyKey, StringDefinition.UpdateVersionKey);
            // A disabled update button means HttpDownload is still looping, so only the flag is
            // set and the loop asks for confirmation.
            if (!this.UpdateBt.Enabled)
            {
                this.isDownloadCancel = true;
                return;
            }
            Close();
        }

        /// <summary>
        /// 通过Http方式下载文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool HttpDownload(string url, string filePath, ref System.Windows.Forms.Label msgLabel)
        {
            float f = 0;
            HttpWebRequest httpWebRequest = null;
            HttpWebResponse httpWebResponse = null;
            Stream responseStream = null;
            FileStream fileStream = null;
            try
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(url);//创建对指定url的Http请求
                // The value is in milliseconds, so GetResponse waits up to 100 seconds.
                httpWebRequest.Timeout = 100000;
                httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();//获取响应后才能获取远程文件大小
                // Used only as the denominator of the progress percentage.
                long totalLength = httpWebResponse.ContentLength;

                responseStream = httpWebResponse.GetResponseStream();
                fileStream = new FileStream(filePath, FileMode.Create);
                long currentLength = 0;
                byte[] byteArr = new byte[1024];
                // Reads 1 KB chunks until Read returns 0 at the end of the stream.
                int size = responseStream.Read(byteArr, 0, byteArr.Length);
                while (size > 0)
                {
                    if (this.isDownloadCancel)
                    {
                        // Yes returns false, and the finally block closes the partial file. No
                        // clears the flag and the download continues.
                        if(MessageBoxEx.Show("是否确定取消本次下载更新？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, false) == DialogResult.Yes)
                            return false;


                        this.isDownloadCancel = false;
                    }
                    currentLength = size + currentLength;
                    // Pumping messages between chunks lets label updates paint and lets button
                    // clicks set isDownloadCancel on this same UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    fileStream.Write(byteArr, 0, size);
                    size = responseStream.Read(byteArr, 0, byteArr.Length);
                    // For example, 512000 of 1024000 bytes gives 50.0%.
                    f = (((float)currentLength / (float)totalLength) * 100);
                    msgLabel.Text = "下载：" + f.ToString("0.0") + "%";
                    System.Windows.Forms.Application.DoEvents();
                }
                responseStream.Close();
                fileStream.Close();
                // FileMode.Create made the file before the loop, so this check succeeds whenever
                // the loop ended without an exception.
                if (File.Exists(filePath))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);

                return false;
            }
            finally
            {
                // Releases the streams, request and response on every exit, including the cancel
                // return and exceptions. Closing a stream that is already closed has no effect.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                }
            }

        }
        #endregion

        /// <summary>
        /// 忽略此次升级
        /// </summary> 
        private void ignoreBt_Click(object sender, EventArgs e)
        {
            try
            {
                // The same in-progress test as the cancel handler: only request cancellation of
                // the running download.
                if (!this.UpdateBt.Enabled)
                {
                    this.isDownloadCancel = true;
                    return;
                }

                // Without a server version there is nothing to record as ignored.
                if (string.IsNullOrEmpty(serverVersion))
                {
                    MessageBoxEx.Show("服务器版本获取失败。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);

                    return;
                }


                if (MessageBoxEx.Show("是否确定忽略本次版本更新提醒？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, false) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                // Stores the unshifted version. IsUpdate compares it case-insensitively against
                // serverVersion before the shift, so later checks that pass true skip this
                // release.
                FileSetting.SetSystemSetting(StringDefinition.IgnoreVersionKey, rawServerVersion);

                // Also clears the pending update version, as cancelling does.
                FileSetting.DeleteSetting(StringDefinition.SystemPropertyKey, StringDefinition.UpdateVersionKey);
            }
            catch (Exception ex)
            {

                Logger.LogException(ex);
            }
            
            // Reached after success or an exception, but not when the user answers No or the
            // version is missing.
            this.Close();
        }

        #region 启动升级
        /// <summary>
        /// 启动升级进程
        /// </summary>
        public void StartUpdate(string localPath)
        {
            try
            {
                if (_application != null)   // PDF客户端没有Word：跳过文档步骤
                try
                {
                    // ActiveDocument throws when no document is open. The catch logs it, and the
                    // installation continues without the saved document path.
                    Document doc = _application.ActiveDocument;
                    string docPath = doc.FullName;

                    // Records the open document, a "false" update status and which host ran (WPS
                    // or Word) under ReviewProperty before the host is quit.
                    FileSetting.SetSetting("ReviewProperty", StringDefinition.BeforeUpdateDocPath, docPath);
                    FileSetting.SetSetting("ReviewProperty", StringDefinition.UpdateStatus, "false");
                    if (WordProccess.IsWPSApplication(_application))
                    {
                        FileSetting.SetSetting("ReviewProperty", StringDefinition.UpdateApp, "wps");
                    }
                    else
                    {
                        FileSetting.SetSetting("ReviewProperty", StringDefinition.UpdateApp, "word");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }

                // The archive is unpacked into a folder named after it, so ...\Setup\setup427.zip
                // unpacks to ...\Setup\setup427.
                string folderPath = Path.Combine(Path.GetDirectoryName(localPath), Path.GetFileNameWithoutExtension(localPath));

                Zip.Extract(FileManager.Get7zaFilePath(), localPath, folderPath, string.Empty, string.Empty);
                // The archive is deleted before the result is checked, so a failed unpack needs a
                // fresh download.
                File.Delete(localPath);

                string setupPath = Path.Combine(folderPath, "setup.exe");
                if (!File.Exists(setupPath))
                {
                    Logger.LogAppInfo(string.Format("本地安装文件：“{0}”不存在！", setupPath));
                    MessageBoxEx.Show("下载解压安装文件失败，请稍后重试。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                    return;
                }
                // Starts the installer without waiting for it to finish; the code then goes
                // straight on.
                System.Diagnostics.Process.Start(setupPath);

                FileSetting.DeleteSetting(StringDefinition.SystemPropertyKey, StringDefinition.UpdateVersionKey);
                // PDF客户端没有Word：由打开本窗体的客户端在窗体关闭后退出
                if (_application == null)
                {
                    setupStarted = true;
                    return;
                }

                // Quits the host without saving changes in any open document.
                object saveOption = WdSaveOptions.wdDoNotSaveChanges;
                object originalFormat = WdOriginalFormat.wdOriginalDocumentFormat;
                object routeDocument = System.Reflection.Missing.Value;
                this._application.Quit(ref saveOption, ref originalFormat, ref routeDocument);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        #endregion

        /// <summary>
        /// 检测是否有更新
        /// </summary>
        /// <param name="ignoreVersio"></param>
        /// <param name="errorMsg"></param>
        /// <returns>用于本地操作的显示判断</returns>
        public bool IsUpdate(bool ignoreVersio, out string errorMsg)
        {
            errorMsg = "";
            try
            {
                // The plugin DLL is resolved relative to the application base directory, and its
                // assembly version is read via LoadFrom.
                string dllPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, PluginName._pluginDllName));
                Assembly a = Assembly.LoadFrom(dllPath);
                System.Version version = a.GetName().Version;

                var localVersionTemp = new System.Version(version.Major - 1, version.Minor - 1, version.Build, version.Revision);
                localVersion = localVersionTemp.ToString();
                string host = FileSetting.GetSetting("ReviewProperty", "HttpHost");
                string url = "http://" + host + "/book-user-provider/user/file/update";
                // 5000 ms timeout. An empty reply falls back to the URL stored under
                // VersionUpdatePathKey.
                string jsonStr = Http.HttpGetRequest(url, 5000, "");
                if (!string.IsNullOrEmpty(jsonStr))
                {
                    Logger.LogAppInfo(string.Format("在线升级服务器返回参数：{0}", jsonStr));
                    Newtonsoft.Json.Linq.JToken jsonObject = Newtonsoft.Json.JsonConvert.DeserializeObject(jsonStr) as Newtonsoft.Json.Linq.JToken;
                    string state = jsonObject["status"].ToString();
                    // Status "0" means data holds the update text. Any other status uses the same
                    // fallback as an empty reply.
                    if (state.Equals("0"))
                    {
                        updateStr = jsonObject["data"].ToString();
                        
                    }
                    else
                    {
                        url = FileSetting.GetSetting("ReviewProperty", StringDefinition.VersionUpdatePathKey);
                        errorMsg = string.Format("获取服务器数据失败，从{0}地址重试。", url);
                        Logger.LogAppInfo(errorMsg);
                        updateStr = Http.HttpGetRequest(url, 5000, "");
                    }
                }
                else
                {
                    url = FileSetting.GetSetting("ReviewProperty", StringDefinition.VersionUpdatePathKey);
                    errorMsg = string.Format("获取服务器数据失败，从{0}地址重试。", url);
                    Logger.LogAppInfo(errorMsg);
                    updateStr = Http.HttpGetRequest(url, 5000, "");
                }
                if (string.IsNullOrEmpty(updateStr))
                {
                    errorMsg = "获取服务器数据失败。";
                    Logger.LogAppInfo(errorMsg);
                    return false;
                }
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(updateStr);
                // Both fields start as the raw Ver text; only serverVersion is shifted later.
                serverVersion = rawServerVersion = xml.SelectSingleNode(".//Ver").InnerText;
                if (string.IsNullOrEmpty(serverVersion))
                {
                    errorMsg = "获取服务器数据失败。";
                    Logger.LogAppInfo(errorMsg);
                    return false;
                }
                serverType = xml.SelectSingleNode(".//Type").InnerText;
                if (!string.IsNullOrEmpty(serverType))
                {
                    // Type "0" disables the ignore button, so this release cannot be dismissed.
                    if (serverType.Equals(@"0"))
                    {
                        ignoreBt.Enabled = false;
                    }
                }

                string ignoreVersion = FileSetting.GetSystemSetting(StringDefinition.IgnoreVersionKey);
                if (!string.IsNullOrEmpty(ignoreVersion))
                {
                    // The stored ignore setting is honoured only when the caller passes true. Load
                    // passes false, so the dialog still shows an ignored release when it checks by
                    // itself.
                    if (ignoreVersio && ignoreVersion.ToLower().Equals(serverVersion.ToLower()))
                    {
                        return false;
                    }


                }

                System.Version serverVersionTemp;
                System.Version localVersionTempTemp;
                // Both strings must parse as System.Version. For example, "4.2" parses but
                // "4.2-beta" does not, and returns false with an error message.
                if (!System.Version.TryParse(serverVersion, out serverVersionTemp) || !System.Version.TryParse(localVersion, out localVersionTempTemp))
                {
                    Logger.LogAppInfo(string.Format("服务器或本地的版本号转换异常。serverVersion ={0};localVersion={1} ", serverVersion, localVersion));
                    errorMsg = "版本对比出现异常。";
                    return false;
                }

                var serverVersionTempTemp = new System.Version(serverVersionTemp.Major - 1, serverVersionTemp.Minor - 1, serverVersionTemp.Build, serverVersionTemp.Revision);
                serverVersionTemp = serverVersionTempTemp;

                serverVersion = serverVersionTemp.ToString();
                // Equal versions count as no update; only a strictly newer server version returns
                // true.
                if (serverVersionTemp <= localVersionTempTemp)
                    return false;
                else
                    return true;

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                errorMsg = "版本检查出现异常，请检查网络。";
                return false;
            }
        }

        private void UpdateForm_Shown(object sender, EventArgs e)
        {
            // Starts the download as soon as the form is first shown, disabling both buttons
            // exactly as a click would.
            if (this.NewStart)
            {
                UpdateBt_Click(null, null);
            }
        }

        private void UpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close reports Cancel, so DialogResult never tells outcomes apart; setupStarted
            // carries that for the path without Word.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
