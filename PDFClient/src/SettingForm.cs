/*
 * Settings dialog that loads proofreading options from stored settings into its three tabs and
 * writes them back when OK is pressed. Load first fills the check-box groups, then stacks them
 * vertically with SortFormGroup, then fills the server tab. butOk_Click runs SaveReview and then
 * SaveReviewServer, and either one returning false keeps the dialog open. Each "select all" box
 * and the check boxes in its panel keep each other in step through a flag field that is passed by
 * ref to SettingFeature.CheckChange. Switching to the server tab starts a background refresh of
 * the remaining quota, which posts its label update back through the synchronization context
 * captured in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using Logic;

namespace PDFClient
{
    public partial class SettingForm : Form
    {
        /// <summary>
        /// Vertical DPI factor from FormHandle.ScaleY, set in SettingForm_Load; it stays 1 until
        /// then, so SortFormGroup must run after Load has set it.
        /// </summary>
        private float _scaleY = 1;
        /// <summary>
        /// Set by CbErrorPattern_CheckedChanged just before it changes cbChars, and passed by ref
        /// to SettingFeature.CheckChange, so that handler can tell the header change came from a
        /// child box.
        /// </summary>
        private bool suppressCharsCascade = false;
        private bool suppressKnowledgesCascade = false;
        /// <summary>
        /// Plays the same role for cbPolitic and lpPolitic as suppressCharsCascade does for cbChars
        /// and lpChars.
        /// </summary>
        private bool cbCheckPolitic = false;
        /// <summary>
        /// Reader path as stored in settings when the tab loaded, before any fallback;
        /// SaveReviewServer writes PDFAppPath only when the text box differs from it.
        /// </summary>
        string _pdfExePath = "";
        /// <summary>
        /// True when the stored char types include the image review key. That key gets no check
        /// box, so SaveReviewTypes appends it again to keep it in the setting.
        /// </summary>
        bool _isContainImageReview = false;
        /// <summary>
        /// Captured while the form is built on the UI thread, so the background worker can post
        /// label updates back to that thread.
        /// </summary>
        private SynchronizationContext _uiSyncContext = null;
        public SettingForm()
        {
            InitializeComponent();
            // Read after InitializeComponent; creating the controls makes the Windows Forms
            // context current on this thread.
            _uiSyncContext = System.Threading.SynchronizationContext.Current;
        }
      
        private void butOk_Click(object sender, EventArgs e)
        {
            // Both saves must succeed before the dialog closes. Settings that SaveReviewServer
            // writes before its path checks stay written even when it returns false.
            if (!SaveReview())
                return;
            if (!SaveReviewServer())
                return;
            Close();
        }

        /// <summary>
        /// Lays out three sections top to bottom, each a header panel with its flow panel just
        /// below. With leftSpace 3 at scale 1, the first header sits at y 21, each flow panel is 9
        /// px taller than GetPanelLocation reports, and the next header starts 3 px below it. At
        /// scale 1.25 these become 26, 11 and 3, because each value is truncated by the int cast.
        /// </summary>
        private void SortFormGroup()
        {
            int leftSpace = 3;
            int top = (int)(leftSpace * 7 * _scaleY);
            charsPanel.Location = new Point(charsPanel.Location.X, top);
            // The height is set before the panel is moved, so the following lpChars.Bottom already
            // reflects the new size.
            lpChars.Height = FormHandle.GetPanelLocation(ref this.lpChars) + (int)(leftSpace * 3 * _scaleY);
            top = charsPanel.Bottom;
            lpChars.Location = new Point(lpChars.Location.X, top);

            top = lpChars.Bottom + (int)(leftSpace * _scaleY);
            politicPanel.Location = new Point(politicPanel.Location.X, top);
            lpPolitic.Height = FormHandle.GetPanelLocation(ref this.lpPolitic) + (int)(leftSpace * 3 * _scaleY);
            top = politicPanel.Bottom;
            lpPolitic.Location = new Point(lpPolitic.Location.X, top);

            top = lpPolitic.Bottom + (int)(leftSpace * _scaleY);
            knowledgesPanel.Location = new Point(knowledgesPanel.Location.X, top);
            lpKnowledges.Height = FormHandle.GetPanelLocation(ref this.lpKnowledges) + (int)(leftSpace * 3 * _scaleY);
            top = knowledgesPanel.Bottom;
            lpKnowledges.Location = new Point(lpKnowledges.Location.X, top);
        }

        private void SettingForm_Load(object sender, EventArgs e)
        {
            _scaleY = FormHandle.ScaleY(this);
            // Only the tab header height is scaled. For example, 25 at scale 1.5 becomes 37.
            this.tabSetup.ItemSize = new Size(this.tabSetup.ItemSize.Width, (int)(this.tabSetup.ItemSize.Height * this._scaleY));
            this.AutoSize = true; 
            Logger.LogAppInfo("tabSetup.ItemSize:" + tabSetup.ItemSize.Height.ToString());
            LoadTabReview();
            // Runs after LoadTabReview so the flow panels already hold their check boxes when
            // their heights are computed.
            SortFormGroup();
            LoadTabReviewServer();            
        }
        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Review
        /// <summary>
        /// SaveProofItems is the only step that can stop the save, and it runs first, so a rejected
        /// start list leaves every other setting untouched.
        /// </summary>
        private bool SaveReview()
        {
            if (!SaveProofItems()) return false;
            SaveReviewTypes();
            SavePolitics();
            SaveKnowledges();
            SaveDupChar();
            SaveStrictness();
            return true;
        }

        /// <summary>
        /// Returns false only when no start item is ticked. An exception is logged and still
        /// returns true, so it does not block closing.
        /// </summary>
        private bool SaveProofItems()
        {
            try
            {
                string checkTypes = SettingFeature.GetCheckTypes(lpItems, false);
                if (string.IsNullOrEmpty(checkTypes))
                {
                    MessageBoxPC.Show(@"“开始审校设置”不能全部取消，请选择待审校项。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true);
                    return false;
                }
                FileSetting.SetUserCheckSetting("ReviewProperty", StringDefinition.PDFItemsCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return true;
        }

        private void SaveReviewTypes()
        {
            try
            {
                string checkTypes = SettingFeature.GetCheckTypes(lpChars, false);
                // The hidden image review key is appended with '|' as separator. If no visible box
                // is ticked, the result begins with '|'.
                if (_isContainImageReview)
                {
                    checkTypes = checkTypes + '|' + StringDefinition.ImageReviewTitleKey;
                }
                FileSetting.SetUserCheckSetting("ReviewProperty", StringDefinition.CharsCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void SavePolitics()
        {
            try
            {
                string checkTypes = SettingFeature.GetCheckTypes(lpPolitic, false);
                FileSetting.SetUserCheckSetting("ReviewProperty", StringDefinition.PoliticsCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        private void SaveKnowledges()
        {
            try
            {
                string checkTypes = SettingFeature.GetCheckTypes(lpKnowledges, false);
                FileSetting.SetUserCheckSetting("ReviewProperty", StringDefinition.KnowledgesCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Maps the ticked duplicate-check radio button to a character threshold of 15, 30, 50 or
        /// 100. If none is ticked, 15 is stored and an empty status is logged.
        /// </summary>
        private void SaveDupChar()
        {
            int setValue = 15;

            string logStatus = string.Empty;
            if (radioButton1.Checked)
            {
                setValue = 15;
                logStatus = radioButton1.Text;
            }
            else if (radioButton2.Checked)
            {
                setValue = 30;
                logStatus = radioButton2.Text;
            }
            else if (radioButton3.Checked)
            {
                setValue = 50;
                logStatus = radioButton3.Text;
            }
            else if (radioButton4.Checked)
            {
                setValue = 100;
                logStatus = radioButton4.Text;
            }
            OperationLogger.PDFOperationLog("", "审校专项设置", (int)LogMessage.Operation.UPDATE_SETTING, "PDF", logStatus, true);
            FileSetting.SetSystemSetting("DupCharNumber", setValue.ToString());
        }
        /// <summary>
        /// Stores "H" or "M" for the two stricter buttons; any other state falls through to "L".
        /// </summary>
        private void SaveStrictness()
        {
            if (rbtStrictness_H.Checked)
            {
                FileSetting.SetSetting("ReviewProperty", "strictness", "H");
            }
            else if (rbtStrictness_M.Checked)
            {
                FileSetting.SetSetting("ReviewProperty", "strictness", "M");
            }
            else
            {
                FileSetting.SetSetting("ReviewProperty", "strictness", "L");
            }
        }
        private void LoadTabReview()
        {
            LoadProofreadItems();
            LoadCharTypes();
            LoadPoliticTypes();
            LoadKnowledgeTypes();
            LoadDupChar();
            LoadStrictness();
        }

        /// <summary>
        /// The start items use proof mode in LoadGroupBox, so their labels are padded only to the
        /// longest item name and they get no change handler.
        /// </summary>
        private void LoadProofreadItems()
        {
            List<string> allTypesList;
            List<string> typesList;
            SettingFeature.GetPdfItems(out allTypesList, out typesList);
            LoadGroupBox(lpItems, allTypesList, typesList, true);
        }

        private void LoadCharTypes()
        {
            List<string> allTypesList;
            List<string> typesList;
            // The header is set before lpChars is filled by LoadGroupBox below, so at that moment
            // its panel holds no check boxes.
            bool isAllSelect = SettingFeature.GetCharTypes(out allTypesList, out typesList);
            if (isAllSelect)
            {
                cbChars.CheckState = CheckState.Checked;
            }
            // The image review key is removed from both lists so it never appears as a check box;
            // _isContainImageReview remembers whether it was selected.
            if (allTypesList.Contains(StringDefinition.ImageReviewTitleKey))
            {
                allTypesList.Remove(StringDefinition.ImageReviewTitleKey);
                if (typesList.Contains(StringDefinition.ImageReviewTitleKey))
                {
                    typesList.Remove(StringDefinition.ImageReviewTitleKey);
                    _isContainImageReview = true;
                }
                // After the removal, the header is ticked when both lists hold the same items in
                // either direction, whatever SettingFeature reported above.
                if (allTypesList.All(typesList.Contains) && typesList.All(allTypesList.Contains))
                {
                    cbChars.CheckState = CheckState.Checked;
                }
            }

            LoadGroupBox(lpChars, allTypesList, typesList);
        }
        private void LoadPoliticTypes()
        {
            List<string> allTypesList;
            List<string> typesList;
            bool isAllSelect = SettingFeature.GetPoliticTypes(out allTypesList, out typesList);
            if (isAllSelect)
            {
                cbPolitic.CheckState = CheckState.Checked;
            }

            LoadGroupBox(lpPolitic, allTypesList, typesList);
        }
        private void LoadKnowledgeTypes()
        {
            List<string> allTypesList;
            List<string> typesList;
            bool isAllSelect = SettingFeature.GetKnowledgeTypes(out allTypesList, out typesList);
            if (isAllSelect)
            {
                cbKnowledges.CheckState = CheckState.Checked;
            }

            LoadGroupBox(lpKnowledges, allTypesList, typesList);
        }

        /// <summary>
        /// Rebuilds panel with one check box per name in allTypesList, named after the item and
        /// ticked when typesList contains it. If allTypesList is empty, Last() throws, the
        /// exception is logged, and the panel is left cleared.
        /// </summary>
        private void LoadGroupBox(FlowLayoutPanel panel, List<string> allTypesList, List<string> typesList, bool proof = false)
        {
            try
            {
                if (panel.Controls.Count > 0)
                {
                    panel.Controls.Clear();
                }

                // Length of the longest name, used as the common width for padding labels.
                int register = allTypesList.OrderBy(a => a.Length).ToList().Last().Length;
                if (!proof)
                {
                    // Non-proof groups are padded to at least one more than the length of this
                    // 7-character label, which is 8.
                    int maxCount = ("领导人排序检查".Length + 1);
                    register = register > maxCount ? register : maxCount;
                }
                foreach (string item in allTypesList)
                {
                    CheckBox check = new CheckBox
                    {
                        AutoSize = true,
                        Name = item.ToString(),
                        Size = new System.Drawing.Size(78, 16),
                    };
                    int pad = item.Trim().Length;
                    // Adds two spaces for each character short of register. For example, with
                    // register 8 a 4-character name is padded to length 12, that is 8 spaces.
                    check.Text = item.PadRight((register - pad) * 2 + pad);

                    check.UseVisualStyleBackColor = true;
                    check.Visible = true;
                    // The state is set before the change handler is attached, so filling the panel
                    // does not trigger recounts.
                    if (typesList.Contains(item.ToString()))
                    {
                        check.CheckState = CheckState.Checked;
                    }
                    if (!panel.Equals(lpItems))
                    {
                        check.CheckedChanged += CbErrorPattern_CheckedChanged;
                    }
                    panel.Controls.Add(check);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Only "15", "50" and "100" select their own buttons. Any other stored value, including
        /// "30", empty or missing, selects the 30-character button.
        /// </summary>
        private void LoadDupChar()
        {
            string dupCharNumber = FileSetting.GetSystemSetting("DupCharNumber");
            if ("15".Equals(dupCharNumber))
            {
                radioButton1.Checked = true;
            }
            else if ("50".Equals(dupCharNumber))
            {
                radioButton3.Checked = true;
            }
            else if ("100".Equals(dupCharNumber))
            {
                radioButton4.Checked = true;
            }
            else
            {
                radioButton2.Checked = true;
            }
        }

        /// <summary>
        /// Recounts the ticked boxes in the sender's panel and sets that group's header to Checked
        /// only when every box is ticked. Any sender whose parent is neither lpChars nor lpPolitic
        /// is treated as part of lpKnowledges, because only those three panels attach this handler.
        /// </summary>
        private void CbErrorPattern_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CheckBox check = sender as CheckBox;
                if (check.Parent.Equals(lpChars))
                {
                    int i = 0;
                    // The flag is set before the header changes so its CheckedChanged handler sees
                    // it. It is cleared again only in the unchecked branch, and is left set here
                    // when all boxes are ticked.
                    suppressCharsCascade = true;
                    foreach (CheckBox item in this.lpChars.Controls)
                    {
                        if (item.Checked == true)
                        {
                            i++;
                        }
                    }
                    // For example, with 5 boxes and 4 ticked, the header is set to Unchecked.
                    if (i == this.lpChars.Controls.Count)
                        this.cbChars.CheckState = CheckState.Checked;
                    else
                    {
                        this.cbChars.CheckState = CheckState.Unchecked;
                        suppressCharsCascade = false;
                    }
                }
                else if (check.Parent.Equals(lpPolitic))
                {
                    int i = 0;
                    cbCheckPolitic = true;
                    foreach (CheckBox item in this.lpPolitic.Controls)
                    {
                        if (item.Checked == true)
                        {
                            i++;
                        }
                    }
                    if (i == this.lpPolitic.Controls.Count)
                        this.cbPolitic.CheckState = CheckState.Checked;
                    else
                    {
                        this.cbPolitic.CheckState = CheckState.Unchecked;
                        cbCheckPolitic = false;
                    }
                }
                else
                {
                    int i = 0;
                    suppressKnowledgesCascade = true;
                    foreach (CheckBox item in this.lpKnowledges.Controls)
                    {
                        if (item.Checked == true)
                        {
                            i++;
                        }
                    }
                    if (i == this.lpKnowledges.Controls.Count)
                        this.cbKnowledges.CheckState = CheckState.Checked;
                    else
                    {
                        this.cbKnowledges.CheckState = CheckState.Unchecked;
                        suppressKnowledgesCascade = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void CbChars_CheckedChanged(object sender, EventArgs e)
        {
            SettingFeature.CheckChange(ref suppressCharsCascade, cbChars, lpChars);
        }

        private void CbKnowledges_CheckedChanged(object sender, EventArgs e)
        {
            SettingFeature.CheckChange(ref suppressKnowledgesCascade, cbKnowledges, lpKnowledges);
        }
        private void CbPolitic_CheckedChanged(object sender, EventArgs e)
        {
            SettingFeature.CheckChange(ref cbCheckPolitic, cbPolitic, lpPolitic);
        }
        /// <summary>
        /// Lets the user pick an .exe for the PDF reader. Only the text box changes here; the path
        /// is saved later by SaveReviewServer.
        /// </summary>
        private void ButReviewBakFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog { DefaultExt = ".exe", Filter = "可执行文件(*.exe)|*.exe" };
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                // A chosen file that does not exist is rejected with a message, and the previous
                // text is kept.
                if (!File.Exists(openFile.FileName) || string.IsNullOrEmpty(openFile.FileName))
                {
                    MessageBoxPC.Show(@"PDF阅读器路径设置异常，请重新选择。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, true);
                    return;
                }
                else
                {
                    tbPdfExePath.Text = openFile.FileName;
                }
            }
        }

        /// <summary>
        /// Writes the engine address and the auto-update flag, then validates the reader path. It
        /// returns false only for an empty or missing reader path, which happens after those
        /// earlier writes.
        /// </summary>
        private bool SaveReviewServer()
        {
            SaveProofreadUrl();
            if (cbReviewAuto.Checked)
            {
                FileSetting.SetSystemSetting(StringDefinition.AutoUpdateKey, bool.TrueString);
            }
            else
            {
                FileSetting.SetSystemSetting(StringDefinition.AutoUpdateKey, bool.FalseString);
            }
            OperationLogger.PDFOperationLog("", "自动更新", (int)LogMessage.Operation.UPDATE_SETTING, "PDF", cbReviewAuto.Checked ? "勾选" : "未勾选", true);
            // The logout button is disabled when no user was loaded or after logging out, and in
            // both cases the stored login fields are blanked.
            if (!btReviewLogout.Enabled)
            {
                FileSetting.SetSetting("UserLogin", "ReviewPass", "");
                FileSetting.SetSetting("UserLogin", "userName", "");
                FileSetting.SetSetting("UserLogin", "roleId", "");
                FileSetting.SetSetting("UserLogin", "orgName", "");
            }
            // The placeholder text means no path was found or entered, so validation and saving
            // are skipped.
            if (!tbPdfExePath.Text.Trim().Equals(@"自动获取PDF阅读器安装路径，也可手工设置阅读器安装路径……"))
            {
                if (string.IsNullOrEmpty(tbPdfExePath.Text.Trim()))
                {
                    MessageBoxPC.Show(@"PDF阅读器路径设置不能为空。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, true);
                    return false;
                }
                if (!File.Exists(tbPdfExePath.Text.Trim()))
                {
                    MessageBoxPC.Show(@"PDF阅读器设置路径文件不存在。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, true);
                    return false;
                }

                if (!string.IsNullOrEmpty(tbPdfExePath.Text.Trim()) && !_pdfExePath.Trim().Equals(tbPdfExePath.Text.Trim()))
                {
                    FileSetting.SetSetting("ReviewProperty", "PDFAppPath", tbPdfExePath.Text.Trim());
                }
            }
            return true;
        }
        /// <summary>
        /// An empty or blank address leaves the stored engine address unchanged; otherwise the
        /// trimmed text is passed to WebRecord.AddReviewAddress.
        /// </summary>
        private void SaveProofreadUrl()
        {
            if (!string.IsNullOrEmpty(tbProofURL.Text.Trim()))
            {
                var url = tbProofURL.Text.Trim();
                WebRecord webdata = new WebRecord();
                webdata.AddReviewAddress(url);
            }
        }

        /// <summary>
        /// Unlike the other options, the chosen save folder is written to settings at once, so
        /// Cancel does not undo it.
        /// </summary>
        private void btModifySave_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog
            {
                Description = @"请选择审校结果保存地址"
            };

            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(folderDialog.SelectedPath))
                {
                    MessageBoxPC.Show(@"审校结果保存路径不能为空。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, true);
                    return;
                }
                tbSaveUrl.Text = folderDialog.SelectedPath;
                FileSetting.SetSetting("ReviewProperty", "SaveUrl", folderDialog.SelectedPath);
            }
        }

        private void LoadTabReviewServer()
        {
            var storageSetting = FileSetting.GetSetting("ReviewProperty", "SaveUrl");
            if (string.IsNullOrEmpty(storageSetting))
            {
                // With no stored folder, it defaults to ReviewResult under the plugin's folder in
                // the user's Documents. The folder is created if absent, but this default is not
                // written to settings.
                var savePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), PluginName._pluginName + "\\ReviewResult");
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                this.tbSaveUrl.Text = savePath;
            }
            else
            {
                this.tbSaveUrl.Text = storageSetting;
            }

            string setSetting = FileSetting.GetSetting("ReviewProperty", "PDFAppPath");
            // Kept before any fallback, so SaveReviewServer compares the box against the value
            // actually stored.
            _pdfExePath = setSetting;
            if (string.IsNullOrEmpty(setSetting))
            {
                setSetting = FileOperation.GetPdfApp();
            }
            else
            {
                // A stored path whose file no longer exists is dropped, and the box shows the
                // placeholder instead. Auto-detection is not tried in this case.
                if (!File.Exists(setSetting))
                {
                    setSetting = "";
                }
            }

            if (string.IsNullOrEmpty(setSetting))
            {
                tbPdfExePath.Text = "自动获取PDF阅读器安装路径，也可手工设置阅读器安装路径……";
            }
            else
            {
                tbPdfExePath.Text = setSetting;
            }

            // 设置地址初始化
            LoadProofreadUrl();

            LoadReviewCurrentUserInfo();

            // 审校客户端自动更新设置初始化
            LoadReviewAuto();
        }

        /// <summary>
        /// Shows the stored host, or a sample host when none is stored. The box stays editable only
        /// when the modifiable flag is exactly "1"; any other value disables it and writes "0"
        /// back.
        /// </summary>
        private void LoadProofreadUrl()
        {
            string url = FileSetting.GetSetting("ReviewProperty", "HttpHost");
            if (string.IsNullOrEmpty(url))
            {
                tbProofURL.Text = @"gateway.proofread.example";
            }
            else
            {
                tbProofURL.Text = url;
            }
            string modify = FileSetting.GetSetting("ReviewProperty", StringDefinition.IsAddressModifiable);
            if (modify != "1")
            {
                tbProofURL.Enabled = false;
                FileSetting.SetSetting("ReviewProperty", StringDefinition.IsAddressModifiable, "0");
            }
        }
        /// <summary>
        /// Fills the user labels from the stored login fields. An empty user name counts as logged
        /// out and disables the logout button.
        /// </summary>
        private void LoadReviewCurrentUserInfo()
        {
            string AccountV4Id = FileSetting.GetSetting("UserLogin", "ReviewUser");
            string name = FileSetting.GetSetting("UserLogin", "userName");
            string orgName = FileSetting.GetSetting("UserLogin", "orgName");
            string endTime = FileSetting.GetSetting("UserLogin", "EndTime");
            string permission = FileSetting.GetSetting("UserLogin", "permission");
            string reviewPayType = FileSetting.GetSetting("UserLogin", "reviewPay");
            if (string.IsNullOrEmpty(name))
            {
                lbReviewId.Text = string.Format("登录用户ID: 无");
                lbReviewName.Text = string.Format("登录用户名: 无");
                lbIndate.Text = string.Format("产品有效期至：");
                btReviewLogout.Enabled = false;
            }
            else
            {
                string showName = name.Trim();
                // Values are appended to the designer captions, which already end with their
                // prefix text.
                lbReviewId.Text += AccountV4Id.Trim();
                lbReviewName.Text += showName;
                // The organization is shown in parentheses unless it is empty or contains the
                // marker 个人.
                if (orgName.IndexOf("个人") < 0 && !(string.IsNullOrEmpty(orgName)))
                {
                    lbReviewName.Text = string.Format("{0}（{1}）", lbReviewName.Text, orgName);
                }

                lbIndate.Text += endTime.Trim();
                btReviewLogout.Enabled = true;
                // Unless both permission and reviewPay are "1", the quota label shows "--" until
                // UpdateRemainCount fills it. When both are "1", the label is hidden instead.
                if (!(permission == "1" && reviewPayType == "1"))
                {
                    string limitChars = FileSetting.GetSetting("UserLogin", StringDefinition.LimitChars);
                    lbCharLimit.Text += "--";
                }

                if (permission == "1" && reviewPayType == "1")
                {
                    lbCharLimit.Visible = false;
                }
            }
        }
        /// <summary>
        /// A missing flag defaults to enabled and is written back. A stored value goes through
        /// bool.Parse, which accepts "True" or "False" in any letter case.
        /// </summary>
        private void LoadReviewAuto()
        {
            bool auto = false;
            string update = FileSetting.GetSystemSetting(StringDefinition.AutoUpdateKey);
            if (!string.IsNullOrEmpty(update))
            {
                auto = bool.Parse(update);
            }
            else
            {
                auto = true;
                FileSetting.SetSystemSetting(StringDefinition.AutoUpdateKey, true.ToString());
            }

            cbReviewAuto.Checked = auto;
        }

        /// <summary>
        /// "H" and "M" select their buttons; any other value selects the loose button.
        /// </summary>
        private void LoadStrictness()
        {
            string strictness = MessageUtility.GetStrictness();
            if (strictness.Equals("H"))
            {
                rbtStrictness_H.Checked = true;
                rbtStrictness_M.Checked = false;
                rbtStrictness_L.Checked = false;
            }
            else if (strictness.Equals("M"))
            {
                rbtStrictness_H.Checked = false;
                rbtStrictness_M.Checked = true;
                rbtStrictness_L.Checked = false;
            }
            else
            {
                rbtStrictness_H.Checked = false;
                rbtStrictness_M.Checked = false;
                rbtStrictness_L.Checked = true;
            }
        }
        /// <summary>
        /// Logs the click, logs the user out, and notifies LoginHandle with a false argument. It
        /// then resets the labels and disables the button, which makes SaveReviewServer blank the
        /// stored login fields on OK.
        /// </summary>
        private void BtReviewLogout_Click(object sender, EventArgs e)
        {
            OperationLogger.PDFOperationLog("", btReviewLogout.Text.ToString(), (int)LogMessage.Operation.USER_RETIRE, "PDF", "点击", true);
            new CheckLogin(Source.PDF).UserLogout();
            LoginHandle.Login(new LoginHandle.LoginArgs(false));

            lbReviewId.Text = string.Format("登录用户ID: 无");
            lbReviewName.Text = string.Format("登录用户名: 无");
            lbIndate.Text = string.Format("产品有效期至：");
            lbCharLimit.Text = $"今日剩余审校项次数：";
            btReviewLogout.Enabled = false;
        }

        private void tabSetup_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Every switch to the server tab starts a new refresh, so the quota is refetched
                // each time the tab is shown.
                if (tabSetup.SelectedTab.Name.Equals("pageReviewServer"))
                {
                    UpdateUserLimit();
                }
            }
            catch (Exception exception)
            {
                Logger.LogException(exception);
            }
        }

        /// <summary>
        /// Starts the quota refresh on a new worker each call; only DoWork is handled.
        /// </summary>
        private void UpdateUserLimit()
        {
            BackgroundWorker back = new BackgroundWorker();
            back.WorkerReportsProgress = true;
            back.WorkerSupportsCancellation = true;
            back.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            back.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the UI thread. Exceptions are caught here so they reach the log instead of
        /// being held only in the worker's completion result.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The quota is fetched and shown only while UpdateCheckLogin reports a normal
                // login.
                if (UpdateCheckLogin.NormalLogin())
                {
                    UpdateSetting.GetUserReviewLimit();
                    UpdateRemainCount();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Removes one double quote from the start and one from the end of the path. For example, a
        /// pasted "C:\a.exe" in quotes becomes C:\a.exe. Assigning Text here raises TextChanged
        /// again with the shortened value.
        /// </summary>
        private void tbPdfExePath_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbPdfExePath.Text.Trim())) return;
            char[] arrExe = tbPdfExePath.Text.Trim().ToCharArray();
            // The empty check above ensures the array has at least one element, so both index
            // reads are in range.
            if (arrExe[0].Equals('"'))
            {
                arrExe[0] = ' ';
            }
            if (arrExe[arrExe.Length - 1].Equals('"'))
            {
                arrExe[arrExe.Length - 1] = ' ';
            }
            tbPdfExePath.Text = new string(arrExe).Trim();
        }

        /// <summary>
        /// The box is narrower than a typical path, so the tooltip shows the full text on hover.
        /// </summary>
        private void tbPdfExePath_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                this.toolTip1.SetToolTip(this.tbPdfExePath, this.tbPdfExePath.Text);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Reads the refreshed count on the worker thread, then posts the label change to the UI
        /// context, because controls must only be touched from the thread that created them.
        /// </summary>
        private void UpdateRemainCount()
        {
            try
            {
                string remainingCount = FileSetting.GetSetting("UserLogin", StringDefinition.LimitChars);
                this._uiSyncContext.Post(send =>
                {
                    this.lbCharLimit.Text = $"今日剩余审校项次数：{remainingCount}";
                }, null);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Clears the placeholder on the first click so the user can type a path directly.
        /// </summary>
        private void tbPdfExePath_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.tbPdfExePath.Text.Equals("自动获取PDF阅读器安装路径，也可手工设置阅读器安装路径……"))
            {
                this.tbPdfExePath.Text = "";
            }
        }
        #endregion
    }
}
