/*
 * Builds the main window's header of review, search, help and account buttons around a hosted
 * MainView page, and routes each click to a review submission, a browser page, a modal dialog, or
 * login/logout. Review clicks first pass BasicDemand.Limit, then hand each chosen file to
 * BasicDemand.PDFReview. Separately, a one-second timer calls UploadAndCreateThread whenever no
 * upload is running, and the submit loop pauses that timer while it queues files. The login label
 * is set through ResizeLogout from four sources: the saved user name at start, the LoginHandle
 * event, MainView's logout callback and the logout button. Closing checks DataHandle for tasks
 * still being created, removes them if the user agrees, serializes the task table and saves the
 * width and height that ResizePoint reads on the next start.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using Logic;
using BrabeDex.Plugin.Core;
using ReviewVersion = BrabeDex.Common.Utility.ReviewVersion;

namespace PDFClient
{
    /// <summary>
    /// 主菜单
    /// </summary>
    public class MainMenus : Sunny.UI.UIHeaderMainFooterFrame
    {
        #region 窗体
        /// <summary>
        /// Hosted page registered as page 1001; its ClearInfo is called before every new
        /// submission, and its resizeLogoutChange event feeds ResizeLogout.
        /// </summary>
        private MainView _mainView;
        /// <summary>
        /// Read through BasicHandle on every access, so this form and the rest of the client work
        /// on the same task table.
        /// </summary>
        private static DataHandle DataHandle => BasicHandle.DataHandle;

        /// <summary>
        /// 主菜单
        /// </summary>
        public MainMenus()
        {
            InitializeComponent();

            // 禁用子窗体
            IsMdiContainer = false;
            // MainView gets this form as its owner and must exist before the event subscription
            // below can be made.
            _mainView = new MainView(this);
            AddPage(_mainView, 1001);

            Control.CheckForIllegalCrossThreadCalls = false;

            // A blank or whitespace-only saved name counts as logged out, because the value is
            // trimmed before the empty check.
            string userName = FileSetting.GetSetting("UserLogin", "userName").Trim();
            if (!string.IsNullOrEmpty(userName))
            {
                // 显示当前登录人姓名
                ResizeLogout(false);
            }
            else
            {
                ResizeLogout(true);
            }

            // The handler below only reacts to logout notifications; after a login the labels are
            // updated by whoever performed it, as BtOLogout_Click does.
            LoginHandle.LoginHandler += new LoginHandle.Event(LoginEvent);

            // 退出登录后初始化
            _mainView.resizeLogoutChange += new MainView.DelegateResizeLogout(ResizeLogoutChange);
        }
        /// <summary>
        /// 退出登录后初始化
        /// </summary>
        private void ResizeLogoutChange(bool logout)
        {
            ResizeLogout(logout);
        }

        private void LoginEvent(object sender, LoginHandle.LoginArgs e)
        {
            if (!e._login)
            {
                ResizeLogout(true);
            }
        }
        #endregion

        #region 审校方式
        /// <summary>
        /// 提交审校方法
        /// </summary>
        /// <param name="sender">审校方式按钮对象</param>
        /// <param name="e"></param>
        private void BtReview_Click(object sender, EventArgs e)
        {
            try
            {
                // No new submission starts while any task is still being uploaded or created.
                if (DataHandle.HasUploadAndCreate())
                {
                    MessageBoxPC.Show("审校任务正在创建中，请稍候。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true);
                    return;
                }

                // One handler serves all five review buttons, and the clicked button's Name
                // selects the review mode passed to Limit and PDFReview.
                string menuName = (sender as Button).Name;
                string text = (sender as Button).Text.Trim();
                bool charsCorrect = false;
                BasicDemand basicDemand = new BasicDemand();
                // A false result cancels the click. A true charsCorrect output sends every
                // selected file to the btRChars review, whichever button was pressed.
                bool flag = basicDemand.Limit(true, menuName, out charsCorrect);
                if (!flag)
                {
                    return;
                }
               
                // 设置字词符号版本不显示词库管理
                WordStockManagerShow();

                // 设置退出按钮为登录状态
                ResizeLogout(false);

                OpenFileDialog openFile = new OpenFileDialog
                {
                    DefaultExt = ".pdf",
                    Multiselect = true,
                    Filter = string.Format("审校文件({0})|{1}", "*.pdf;*.S10;*.S92;*.MPS;*.NPS", "*.pdf;*.S10;*.S92;*.MPS;*.NPS")
                };
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    _mainView.ClearInfo();

                    // 审校选项统计不区分审校方式
                    string items = FileSetting.GetUserCheckSetting("ReviewProperty",StringDefinition.PDFItemsCheckKey);
                    // With multiselect, FileName is the first selected file, so one summary entry
                    // is logged before the per-file entries; the '|' separators in the stored
                    // items become commas.
                    OperationLogger.PDFOperationLog(openFile.FileName, text, 0, "PDF", items.Replace('|', ','));
                    // Over ten files only shows a notice and does not cancel. For example, with 13
                    // selected the warning appears, files 1–10 are submitted and 11–13 are dropped
                    // by the loop.
                    if (openFile.FileNames.Length > 10)
                    {
                        MessageBoxPC.Show("每次选中提交审校最多10个文件。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,true);
                    }
                    int count = 1;
                    // 加入队列期间暂停上传：提示框打开时开始的上传会使其后的文件被拒绝
                    timerUpload.Enabled = false;
                    foreach (string file in openFile.FileNames)
                    {
                       // count starts at 1 and grows after each file, so the break fires on the
                       // eleventh file.
                       if (count > 10)                       
                            break;
                        else
                        {
                            // 统计记录主菜单功能记录
                            OperationLogger.PDFOperationLog(file, text,0, "PDF", items.Replace('|', ','));

                            // 审校
                            if (charsCorrect)
                            {
                                // 字词审校
                                basicDemand.PDFReview("btRChars", "字词符号", file);
                            }
                            else
                            {
                                // 对文件进行审校
                                basicDemand.PDFReview(menuName, text, file);
                            }
                        }
                        count++;
                    }
                    timerUpload.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        } 
        #endregion

        #region 上传转换任务
        /// <summary>
        /// 任务上传
        /// 取得待上传任务，进行检测reviewproject
        /// </summary>
        private void timerUpload_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread every 1000 ms once MainMenus_Shown enables the timer. IsUpload
            // is checked on a fresh BasicDemand each tick; when true the tick does nothing,
            // otherwise it starts UploadAndCreateThread.
            try
            {
                BasicDemand basicDemand = new BasicDemand();
                if (basicDemand.IsUpload)
                {
                    return;
                }
                basicDemand.UploadAndCreateThread();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        #endregion 上传转换任务

        #region 内容检索
        /// <summary>
        /// 提交审校方法
        /// </summary>
        /// <param name="sender">审校方式按钮对象</param>
        /// <param name="e"></param>
        private void BtWeb_Click(object sender, EventArgs e)
        {
            // Shared by six buttons: btWordSea, btWebSearch2, btWebSearch1, btHOnline,
            // btHWordManagement and btCommonFAQ.
            Button button = sender as Button;
            string[] webMenus = { "btWebSearch1", "btWebSearch2", "btCommonFAQ" };
            bool charsCorrect = false;
            // The three listed names skip Limit, so charsCorrect stays false and they always open
            // a web page. The other three must pass Limit(true, empty) first.
            if (!webMenus.Contains(button.Name.Trim()))
            {
                BasicDemand basicDemand = new BasicDemand();
                bool flag = basicDemand.Limit(true, string.Empty, out charsCorrect);
                if (!flag)
                {
                    return;
                }
                WordStockManagerShow();
            }

            // 统计记录主菜单功能记录
            OperationLogger.PDFOperationLog(string.Empty, button.Text.Trim(),0, "PDF","点击");

            #region 网络
            // When Limit reports charsCorrect, the click becomes a single-file character review
            // instead of a web page.
            if (charsCorrect)// 审校
            {
                OpenFileDialog openFile = new OpenFileDialog
                {
                    DefaultExt = ".pdf",
                    Filter = "审校文件(*.pdf;*.S10;*.S92;*.MPS;*.NPS)|*.pdf;*.S10;*.S92;*.MPS;*.NPS"
                };
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    _mainView.ClearInfo();
                    // Errors in this single-file review are only logged; the dialog is not
                    // reopened.
                    try
                    {
                        BasicDemand basicDemand = new BasicDemand();
                        basicDemand.PDFReview("btRChars", "字词符号", openFile.FileName);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                }
            }
            else
            {
                // 打开默认浏览器
                WebHandle webHandle = new WebHandle(button.Name.Trim(), button.Text.Trim());
                // The page is chosen inside WebHandle from the button's Name and Text given to its
                // constructor.
                webHandle.Open(string.Empty);
            }
            #endregion
        } 
        #endregion

        #region 审校辅助

        /// <summary>
        /// 设置
        /// </summary>
        private void BtHSet_Click(object sender, EventArgs e)
        {
            // 统计记录主菜单功能记录
            OperationLogger.PDFOperationLog(string.Empty, "审校设置", 0,"PDF", "点击");
            // Opens modally with no Limit check, so settings stay reachable without passing it.
            SettingForm setting = new SettingForm();
            setting.ShowDialog();
        }

        /// <summary>
        /// 问题反馈
        /// </summary>
        private void BtHAdvice_Click(object sender, EventArgs e)
        {
            // 统计记录主菜单功能记录
            OperationLogger.PDFOperationLog(string.Empty, "问题反馈",0, "PDF","点击");

            bool charsCorrect = false;
            BasicDemand basicDemand = new BasicDemand();
            // Unlike the review buttons, Limit gets false here with an empty menu name; a false
            // result blocks the feedback dialog.
            bool flag = basicDemand.Limit(false, string.Empty, out charsCorrect);
            if (!flag)
            {
                return;
            }

            WordStockManagerShow();

            Advice advice = new Advice(null, 0);
            advice.ShowDialog();
        }

        /// <summary>
        /// 学科
        /// </summary>
        private void BtHSubject_Click(object sender, EventArgs e)
        {
            
            // 统计记录主菜单功能记录
            OperationLogger.PDFOperationLog(string.Empty, "选择学科",0, "PDF", "点击");

            // 学科类
            ChooseSubject subject = new ChooseSubject(true, true);
            // Opens modally with no Limit check.
            subject.ShowDialog();
        }

        /// <summary>
        /// 版本
        /// </summary>
        private void BtHVersion_Click(object sender, EventArgs e)
        {
            // 统计记录主菜单功能记录
            OperationLogger.PDFOperationLog(string.Empty, "版本更新",0, "PDF", "点击");

            #region 自动强制更新
            Logger.LogAppInfo("开始打开版本对话框。");
            // The update dialog is offered only when the version dialog sets updateVersion after
            // closing.
            BrabeDex.BusinessLogic.Version version = new BrabeDex.BusinessLogic.Version(false);
            version.ShowDialog();
            if (version.updateVersion)
            {
                UpdateForm updateDialog = new UpdateForm("更新", "取消", true);
                updateDialog.ShowDialog();
                // 已启动安装程序：关闭客户端
                if (updateDialog.setupStarted)
                {
                    // Close still runs MainMenus_FormClosing, so the pending-task prompt can keep
                    // the window open even after setup has started.
                    Close();
                }
            }
            #endregion
        } 
        #endregion

        #region 界面控件布局
        /// <summary>
        /// 根据审校方式控件布局
        /// </summary>
        private void ResizeInterface()
        {
            // lpReview is shrunk to the right edge of its rightmost visible button. For example,
            // if only btRMult (0–78) and btRChars (78–156) are visible, iwidth is 156.
            int iwidth = 0;
            foreach (Control control in lpReview.Controls)
            {
                if (control is Button && control.Visible)
                {
                    if (control.Right > iwidth)
                    {
                        iwidth = control.Right;
                    }
                }
            }
            float fScaleY = FormHandle.ScaleY(this);
            // The gap scales with the display, so at a scale of 1.25 iPad is 5. With iwidth 156
            // and iPad 4, lbTitle1 is 152 wide, uiLine1 sits at 160, and lpContentRetrieval at 167
            // (uiLine1 is 3 wide, so its Right is 163).
            int iPad = (int)(4 * fScaleY);
            lbTitle1.Width = iwidth - iPad;
            lpReview.Width = iwidth;
            uiLine1.Location = new Point(iwidth + iPad, uiLine1.Location.Y);

            // Each later group is placed iPad to the right of the previous separator, so this
            // chain must run in order from left to right.
            lpContentRetrieval.Location = new Point(uiLine1.Right + iPad, lpContentRetrieval.Location.Y);
            uiLine2.Location = new Point(lpContentRetrieval.Right + iPad, uiLine2.Location.Y);
            lpReviewHelp.Location = new Point(uiLine2.Right + iPad, lpReviewHelp.Location.Y);
            uiLine4.Location = new Point(lpReviewHelp.Right + iPad, uiLine4.Location.Y);
            lpSmartService.Location = new Point(uiLine4.Right + iPad, lpSmartService.Location.Y);

            ResizePoint();
        }

        private void ResizePoint()
        {
            // The stored text has the form "Width:…;Height:…" written by MainMenus_FormClosed.
            // When nothing is stored, the window takes the work area minus 5 px in each direction.
            string pdfPanelSizeStr = FileSetting.GetSystemSetting("PDFPanel");
            int width, height;
            if (string.IsNullOrEmpty(pdfPanelSizeStr))
            {
                Rectangle rc = Screen.GetWorkingArea(this);
                height = rc.Height - 5;
                width = rc.Width - 5;
            }
            else
            {
                // 取得任务栏窗体尺寸
                width = 1000;
                // Width and Height are pulled by key from the stored string by
                // StringHandle.GetFormSettingValue.
                string strValue = StringHandle.GetFormSettingValue(pdfPanelSizeStr, "Width");
                Int32.TryParse(strValue, out width);
                height = 700;
                strValue = StringHandle.GetFormSettingValue(pdfPanelSizeStr, "Height");
                Int32.TryParse(strValue, out height);
            }
            ShowStartPoint(height, width);

        }
        /// <summary>
        /// 显示位置
        /// </summary>
        /// <param name="height">窗体高度</param>
        /// <param name="width">窗体宽度</param>
        private void ShowStartPoint(int height, int width)
        {
            #region 居中显示
            int h = height, w = width;
            Rectangle rc = Screen.GetWorkingArea(this);

            // The requested size is kept unless it reaches or exceeds the work area. In that case
            // it is shrunk to the work area minus 5 only on screens more than 1024 high. For
            // example, a 1920×1080 request on a 1920×1040 work area becomes 1915×1035.
            if (rc.Height <= height || rc.Width <= width)
            {
                // 大于于1024高度的显示器
                /*若显示器分辨率较小，则默认弹出窗体大小与显示器相等*/
                if (rc.Height > 1024 && rc.Height > 800)
                {
                    h = rc.Height - 5;
                    w = rc.Width - 5;
                }
            }

            Height = h;
            Width = w;
            // Centering uses only the work area's width and height. In the example above, top =
            // (1040 − 1035) / 2 = 2 and left = (1920 − 1915) / 2 = 2.
            int top = (rc.Height - h) / 2;
            int left = (rc.Width - w) / 2;
            Location = new Point(left, top); 
            #endregion
        }
        #endregion

        #region 窗体加载
        /// <summary>
        /// 窗体显示方法
        /// </summary>
        private void MainMenus_Shown(object sender, EventArgs e)
        {
            // 启动后台任务上传
            timerUpload.Enabled = true;

            // 按审校版本显示不同菜单
            WordStockManagerShow();

            // Runs after the version check so the layout is measured against the buttons as they
            // are now visible, then sizes and centers the window.
            ResizeInterface();
        }

        /// <summary>
        /// 记录审校版本
        /// </summary>
        public void WordStockManagerShow()
        {
            // The version is refreshed first. Low hides and High shows the word-library button,
            // and any other value leaves its visibility unchanged.
            Utility.GetReviewVersion();
            if (Utility.UserReviewVersion == ReviewVersion.Low)
            {
                btHWordManagement.Visible = false;
            }
            else if (Utility.UserReviewVersion == ReviewVersion.High)
            {
                btHWordManagement.Visible = true;
            }
        }
        /// <summary>
        /// 设置退出按钮状态
        /// </summary>
        private void ResizeLogout(bool logout)
        {
            // The button text doubles as the login state: BtOLogout_Click branches on these exact
            // "退出"/"登录" strings, so the literals must stay in step.
            if (logout)
            {
                btOLogout.Text = "登录";
                lbUser.Text = "登录账号：【未登录】";
            }
            else
            {
                // 显示当前登录人姓名
                string userName = FileSetting.GetSetting("UserLogin", "userName").Trim();
                lbUser.Text = "登录账号：" + userName;
                btOLogout.Text = "退出";
            }
        }
        #endregion

        #region 登录/退出
        /// <summary>
        /// 退出
        /// </summary>
        private void BtOLogout_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            OperationLogger.PDFOperationLog(string.Empty, button.Text.Trim(), 0,"PDF", "点击");

            // The current caption decides whether this click logs out or logs in.
            if ("退出".Equals(button.Text.Trim()))
            {
                // Logout is refused while any task is still being created, so the user's pending
                // work is not cut off.
                if (DataHandle.HasUploadAndCreate())
                {
                    MessageBoxPC.Show("有审校任务正在创建中，需创建结束才能退出当前用户。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true);
                    return;
                }

                // Order matters: mark the logout, save the task table, reset MainView's user state
                // and only then log out the user and switch the labels to logged out.
                BasicHandle.LogoutUser = true;
                DataHandle.Serialize(DataHandle.PdfTable);

                _mainView.UserInitialization = false;

                // 用户退出
                CheckLogin logout = new CheckLogin(Source.PDF);
                logout.UserLogout();

                ResizeLogout(true);
            }
            else if ("登录".Equals(button.Text.Trim()))
            {
                // 用户登录
                FileSetting.SetSetting("UserLogin", "AuthToken", "");
                // ReviewLogin is built after the saved AuthToken is cleared. Its dialog appears
                // only when IsExpiry is true; if IsClose is false afterwards, the force-update
                // check runs and the labels are left unchanged.
                ReviewLogin login = new ReviewLogin(false, true);

                if (login.IsExpiry)
                {
                    login.ShowDialog();
                    if (!login.IsClose)
                    {
                        // 直接退出程序，不进一步操作依赖的资源信息
                        AutoUpdateLogic.CheckForceUpdate(null, true);
                        return;
                    }
                }
                // Reached both when no dialog was needed and after a successful dialog, so the
                // login form is always closed here.
                login.Close();

                WordStockManagerShow();
                // 设置退出按钮为登录状态
                ResizeLogout(false);

                // MainView reloads its user-specific state only after the labels and the
                // version-based menu are updated.
                _mainView.LoginUserInitialization();
            }
        } 
        #endregion

        #region 帮助

        private void BtOHelp_Click(object sender, EventArgs e)
        {
            OperationLogger.PDFOperationLog(string.Empty, "帮助", 0, "PDF", "点击");

            // HelpFeature picks the help content from the clicked button's Name.
            Button button = sender as Button;
            HelpFeature helpFeature = new HelpFeature();
            helpFeature.ClickHelpButton(button.Name);
        }
        #endregion 帮助

        private void MainMenus_SizeChanged(object sender, EventArgs e)
        {
            // Repaints the footer line, which is docked to fill the footer and carries the
            // supported-format notice, after each resize.
            uiLine3.Refresh();
        }

        private void MainMenus_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only Width and Height reach the stored string, for example "Width:1200;Height:800",
            // which ResizePoint parses on the next start.
            string strval = string.Format("Width:{0};Height:{1}", Width, Height,Location.X,Location.Y);
            FileSetting.SetSystemSetting("PDFPanel", strval);
        }

        /// <summary>
        /// 窗体关闭时，是否执行某些操作
        /// </summary>
        private bool FormClose()
        {
            // Returns true only after the task table has been saved. It returns false when the
            // user answers No or when any step throws.
            try
            {
                if (DataHandle.HasUploadAndCreate())
                {
                    DialogResult result = MessageBoxPC.Show("审校任务正在创建中，如关闭客户端任务将自动取消，是否关闭？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true);
                    if (result == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        // 直接删除任务，更改程序本地主机对象集合
                        DataRow[] rows = DataHandle.UploadAndCreateTasks();
                        // Each pending row is removed from the local table by its pri_id; a null
                        // or empty result removes nothing.
                        if (rows != null && rows.Count() > 0)
                        {
                            string priID;
                            foreach (DataRow row in rows)
                            {
                                priID = row["pri_id"].ToString();// 取得任务预处理主键
                                DataHandle.RemoveRow(priID);
                            }
                        }
                    }
                }

                // 在退出前同步保存1次任务数据
                DataHandle.Serialize(DataHandle.PdfTable);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return false;
        }
        #region 窗体关闭
        private void MainMenus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing checks run before the window closes: answering No to the pending-task
            // prompt, or a failed save, keeps it open.
            e.Cancel = !FormClose();
        }

        /// <summary>
        /// components owns timerUpload, because the timer was created with that container, so
        /// disposing it also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 设计器生成的代码

        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Ticks every 1000 ms. It is enabled in MainMenus_Shown and paused only while
        /// BtReview_Click queues files.
        /// </summary>
        private System.Windows.Forms.Timer timerUpload;

        #region    ========== 审校方式 ==========
        /// <summary>
        /// Holds the five review buttons and their title. Only btRMult is visible at design time,
        /// and ResizeInterface sizes the panel to whichever buttons are visible.
        /// </summary>
        private FlowLayoutPanel lpReview;
        private Button btRMult;
        private Button btRChars;
        private Button btRDup;
        private Button btRStyle;
        private Button btRKnowledge;
        private Label lbTitle1;
        private Sunny.UI.UILine uiLine1;
        #endregion

        #region ========== 内容检索 ==========
        private FlowLayoutPanel lpContentRetrieval;
        private Button btWordSea;
        private Button btWebSearch2;
        private Button btWebSearch1;
        private Label lbTitle2;
        private Sunny.UI.UILine uiLine2;

        #endregion

        #region ========== 审校辅助 ==========
        private FlowLayoutPanel lpReviewHelp;
        private Sunny.UI.UILine uiLine3;
        /// <summary>
        /// Anchored top-right. Its text is set only by ResizeLogout, either as the logged-in name
        /// or as the not-logged-in notice.
        /// </summary>
        private Label lbUser;

        private Button btHOnline;
        private Button btHWordManagement;
        private Button btHSet;
        private Label lbTitle3;
        private Button btHAdvice;
        private Button btHSubject;
        private Button btHVersion;
        #endregion

        #region ========== 用户操作 ==========
        /// <summary>
        /// Its Text acts as the login state read by BtOLogout_Click.
        /// </summary>
        private Button btOLogout;
        private Button btOHelp;

        #endregion

        #region    ========== 智能客服 ==========
        private FlowLayoutPanel lpSmartService;
        private Label lbTitle4;
        private Sunny.UI.UILine uiLine4;
        private Button btCommonFAQ;

        #endregion

        /// <summary>
        /// 设计器方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenus));
            this.lpReview = new System.Windows.Forms.FlowLayoutPanel();
            this.btRMult = new System.Windows.Forms.Button();
            this.btRChars = new System.Windows.Forms.Button();
            this.btRDup = new System.Windows.Forms.Button();
            this.btRStyle = new System.Windows.Forms.Button();
            this.btRKnowledge = new System.Windows.Forms.Button();
            this.lbTitle1 = new System.Windows.Forms.Label();
            this.uiLine1 = new Sunny.UI.UILine();
            this.lpContentRetrieval = new System.Windows.Forms.FlowLayoutPanel();
            this.btWordSea = new System.Windows.Forms.Button();
            this.btWebSearch2 = new System.Windows.Forms.Button();
            this.btWebSearch1 = new System.Windows.Forms.Button();
            this.lbTitle2 = new System.Windows.Forms.Label();
            this.uiLine2 = new Sunny.UI.UILine();
            this.lpReviewHelp = new System.Windows.Forms.FlowLayoutPanel();
            this.btHOnline = new System.Windows.Forms.Button();
            this.btHWordManagement = new System.Windows.Forms.Button();
            this.btHSet = new System.Windows.Forms.Button();
            this.btHAdvice = new System.Windows.Forms.Button();
            this.btHSubject = new System.Windows.Forms.Button();
            this.btHVersion = new System.Windows.Forms.Button();
            this.lbTitle3 = new System.Windows.Forms.Label();
            this.uiLine3 = new Sunny.UI.UILine();
            this.lbUser = new System.Windows.Forms.Label();
            this.timerUpload = new System.Windows.Forms.Timer(this.components);
            this.lpSmartService = new System.Windows.Forms.FlowLayoutPanel();
            this.btCommonFAQ = new System.Windows.Forms.Button();
            this.lbTitle4 = new System.Windows.Forms.Label();
            this.uiLine4 = new Sunny.UI.UILine();
            this.btOLogout = new System.Windows.Forms.Button();
            this.btOHelp = new System.Windows.Forms.Button();
            this.Footer.SuspendLayout();
            this.Header.SuspendLayout();
            this.lpReview.SuspendLayout();
            this.lpContentRetrieval.SuspendLayout();
            this.lpReviewHelp.SuspendLayout();
            this.lpSmartService.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this.uiLine3);
            this.Footer.FillColor = System.Drawing.Color.White;
            this.Footer.Location = new System.Drawing.Point(2, 712);
            this.Footer.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(219)))), ((int)(((byte)(227)))));
            this.Footer.Size = new System.Drawing.Size(996, 36);
            this.Footer.Style = Sunny.UI.UIStyle.Custom;
            // 
            // Header
            // 
            this.Header.Controls.Add(this.uiLine4);
            this.Header.Controls.Add(this.btOLogout);
            this.Header.Controls.Add(this.lpSmartService);
            this.Header.Controls.Add(this.lpReviewHelp);
            this.Header.Controls.Add(this.btOHelp);
            this.Header.Controls.Add(this.uiLine2);
            this.Header.Controls.Add(this.lpContentRetrieval);
            this.Header.Controls.Add(this.uiLine1);
            this.Header.Controls.Add(this.lpReview);
            this.Header.Controls.Add(this.lbUser);
            this.Header.Location = new System.Drawing.Point(2, 35);
            this.Header.MenuStyle = Sunny.UI.UIMenuStyle.Custom;
            this.Header.Size = new System.Drawing.Size(996, 115);
            this.Header.Style = Sunny.UI.UIStyle.Custom;
            // 
            // lpReview
            // 
            this.lpReview.Controls.Add(this.btRMult);
            this.lpReview.Controls.Add(this.btRChars);
            this.lpReview.Controls.Add(this.btRDup);
            this.lpReview.Controls.Add(this.btRStyle);
            this.lpReview.Controls.Add(this.btRKnowledge);
            this.lpReview.Controls.Add(this.lbTitle1);
            this.lpReview.Location = new System.Drawing.Point(0, 2);
            this.lpReview.Name = "lpReview";
            this.lpReview.Size = new System.Drawing.Size(391, 112);
            this.lpReview.TabIndex = 0;
            // 
            // btRMult
            // 
            this.btRMult.FlatAppearance.BorderSize = 0;
            this.btRMult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRMult.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btRMult.ForeColor = System.Drawing.Color.Black;
            this.btRMult.Image = global::PDFClient.Properties.Resources.选择稿件;
            this.btRMult.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btRMult.Location = new System.Drawing.Point(0, 0);
            this.btRMult.Margin = new System.Windows.Forms.Padding(0);
            this.btRMult.Name = "btRMult";
            this.btRMult.Size = new System.Drawing.Size(78, 81);
            this.btRMult.TabIndex = 0;
            this.btRMult.Text = "\r\n\r\n选择稿件";
            this.btRMult.UseVisualStyleBackColor = true;
            this.btRMult.Click += new System.EventHandler(this.BtReview_Click);
            // 
            // btRChars
            // 
            this.btRChars.FlatAppearance.BorderSize = 0;
            this.btRChars.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRChars.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btRChars.ForeColor = System.Drawing.Color.Black;
            this.btRChars.Image = global::PDFClient.Properties.Resources.字词符号;
            this.btRChars.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btRChars.Location = new System.Drawing.Point(78, 0);
            this.btRChars.Margin = new System.Windows.Forms.Padding(0);
            this.btRChars.Name = "btRChars";
            this.btRChars.Size = new System.Drawing.Size(78, 81);
            this.btRChars.TabIndex = 1;
            this.btRChars.Text = "\r\n\r\n字词符号";
            this.btRChars.UseVisualStyleBackColor = true;
            this.btRChars.Visible = false;
            this.btRChars.Click += new System.EventHandler(this.BtReview_Click);
            // 
            // btRDup
            // 
            this.btRDup.FlatAppearance.BorderSize = 0;
            this.btRDup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRDup.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btRDup.ForeColor = System.Drawing.Color.Black;
            this.btRDup.Image = global::PDFClient.Properties.Resources.上下文查重;
            this.btRDup.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btRDup.Location = new System.Drawing.Point(156, 0);
            this.btRDup.Margin = new System.Windows.Forms.Padding(0);
            this.btRDup.Name = "btRDup";
            this.btRDup.Size = new System.Drawing.Size(78, 81);
            this.btRDup.TabIndex = 2;
            this.btRDup.Text = "\r\n\r\n上下文查重";
            this.btRDup.UseVisualStyleBackColor = true;
            this.btRDup.Visible = false;
            this.btRDup.Click += new System.EventHandler(this.BtReview_Click);
            // 
            // btRStyle
            // 
            this.btRStyle.FlatAppearance.BorderSize = 0;
            this.btRStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btRStyle.ForeColor = System.Drawing.Color.Black;
            this.btRStyle.Image = global::PDFClient.Properties.Resources.逻辑检查;
            this.btRStyle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btRStyle.Location = new System.Drawing.Point(234, 0);
            this.btRStyle.Margin = new System.Windows.Forms.Padding(0);
            this.btRStyle.Name = "btRStyle";
            this.btRStyle.Size = new System.Drawing.Size(78, 81);
            this.btRStyle.TabIndex = 3;
            this.btRStyle.Text = "\r\n\r\n逻辑检查";
            this.btRStyle.UseVisualStyleBackColor = true;
            this.btRStyle.Visible = false;
            this.btRStyle.Click += new System.EventHandler(this.BtReview_Click);
            // 
            // btRKnowledge
            // 
            this.btRKnowledge.FlatAppearance.BorderSize = 0;
            this.btRKnowledge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRKnowledge.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btRKnowledge.ForeColor = System.Drawing.Color.Black;
            this.btRKnowledge.Image = global::PDFClient.Properties.Resources.知识检查;
            this.btRKnowledge.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btRKnowledge.Location = new System.Drawing.Point(312, 0);
            this.btRKnowledge.Margin = new System.Windows.Forms.Padding(0);
            this.btRKnowledge.Name = "btRKnowledge";
            this.btRKnowledge.Size = new System.Drawing.Size(78, 81);
            this.btRKnowledge.TabIndex = 4;
            this.btRKnowledge.Text = "\r\n\r\n知识检查";
            this.btRKnowledge.UseVisualStyleBackColor = true;
            this.btRKnowledge.Visible = false;
            this.btRKnowledge.Click += new System.EventHandler(this.BtReview_Click);
            // 
            // lbTitle1
            // 
            this.lbTitle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle1.ForeColor = System.Drawing.Color.DimGray;
            this.lbTitle1.Location = new System.Drawing.Point(3, 81);
            this.lbTitle1.Name = "lbTitle1";
            this.lbTitle1.Size = new System.Drawing.Size(387, 30);
            this.lbTitle1.TabIndex = 1;
            this.lbTitle1.Text = "智能审校";
            this.lbTitle1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiLine1
            // 
            this.uiLine1.Direction = Sunny.UI.UILine.LineDirection.Vertical;
            this.uiLine1.FillColor = System.Drawing.Color.White;
            this.uiLine1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLine1.LineColor = System.Drawing.Color.Gainsboro;
            this.uiLine1.Location = new System.Drawing.Point(395, 2);
            this.uiLine1.Margin = new System.Windows.Forms.Padding(0);
            this.uiLine1.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiLine1.Name = "uiLine1";
            this.uiLine1.Size = new System.Drawing.Size(3, 112);
            this.uiLine1.Style = Sunny.UI.UIStyle.Custom;
            this.uiLine1.StyleCustomMode = true;
            this.uiLine1.TabIndex = 1;
            this.uiLine1.Text = "uiLine1";
            // 
            // lpContentRetrieval
            // 
            this.lpContentRetrieval.Controls.Add(this.btWordSea);
            this.lpContentRetrieval.Controls.Add(this.btWebSearch2);
            this.lpContentRetrieval.Controls.Add(this.btWebSearch1);
            this.lpContentRetrieval.Controls.Add(this.lbTitle2);
            this.lpContentRetrieval.Location = new System.Drawing.Point(402, 2);
            this.lpContentRetrieval.Name = "lpContentRetrieval";
            this.lpContentRetrieval.Size = new System.Drawing.Size(90, 112);
            this.lpContentRetrieval.TabIndex = 2;
            // 
            // btWordSea
            // 
            this.btWordSea.FlatAppearance.BorderSize = 0;
            this.btWordSea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btWordSea.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btWordSea.ForeColor = System.Drawing.Color.Black;
            this.btWordSea.Image = global::PDFClient.Properties.Resources.知识检索;
            this.btWordSea.Location = new System.Drawing.Point(0, 0);
            this.btWordSea.Margin = new System.Windows.Forms.Padding(0);
            this.btWordSea.Name = "btWordSea";
            this.btWordSea.Size = new System.Drawing.Size(90, 27);
            this.btWordSea.TabIndex = 0;
            this.btWordSea.Text = " 知识检索";
            this.btWordSea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btWordSea.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btWordSea.UseVisualStyleBackColor = true;
            this.btWordSea.Click += new System.EventHandler(this.BtWeb_Click);
            // 
            // btWebSearch2
            // 
            this.btWebSearch2.FlatAppearance.BorderSize = 0;
            this.btWebSearch2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btWebSearch2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btWebSearch2.ForeColor = System.Drawing.Color.Black;
            this.btWebSearch2.Image = global::PDFClient.Properties.Resources.划词搜索;
            this.btWebSearch2.Location = new System.Drawing.Point(0, 27);
            this.btWebSearch2.Margin = new System.Windows.Forms.Padding(0);
            this.btWebSearch2.Name = "btWebSearch2";
            this.btWebSearch2.Size = new System.Drawing.Size(90, 27);
            this.btWebSearch2.TabIndex = 1;
            this.btWebSearch2.Text = " 百度百科";
            this.btWebSearch2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btWebSearch2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btWebSearch2.UseVisualStyleBackColor = true;
            this.btWebSearch2.Click += new System.EventHandler(this.BtWeb_Click);
            // 
            // btWebSearch1
            // 
            this.btWebSearch1.FlatAppearance.BorderSize = 0;
            this.btWebSearch1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btWebSearch1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btWebSearch1.ForeColor = System.Drawing.Color.Black;
            this.btWebSearch1.Image = global::PDFClient.Properties.Resources.划词搜索;
            this.btWebSearch1.Location = new System.Drawing.Point(0, 54);
            this.btWebSearch1.Margin = new System.Windows.Forms.Padding(0);
            this.btWebSearch1.Name = "btWebSearch1";
            this.btWebSearch1.Size = new System.Drawing.Size(90, 27);
            this.btWebSearch1.TabIndex = 2;
            this.btWebSearch1.Text = " 术语在线";
            this.btWebSearch1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btWebSearch1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btWebSearch1.UseVisualStyleBackColor = true;
            this.btWebSearch1.Click += new System.EventHandler(this.BtWeb_Click);
            // 
            // lbTitle2
            // 
            this.lbTitle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle2.ForeColor = System.Drawing.Color.DimGray;
            this.lbTitle2.Location = new System.Drawing.Point(3, 81);
            this.lbTitle2.Name = "lbTitle2";
            this.lbTitle2.Size = new System.Drawing.Size(86, 30);
            this.lbTitle2.TabIndex = 3;
            this.lbTitle2.Text = "内容检索";
            this.lbTitle2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiLine2
            // 
            this.uiLine2.Direction = Sunny.UI.UILine.LineDirection.Vertical;
            this.uiLine2.FillColor = System.Drawing.Color.White;
            this.uiLine2.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLine2.LineColor = System.Drawing.Color.Gainsboro;
            this.uiLine2.Location = new System.Drawing.Point(496, 2);
            this.uiLine2.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiLine2.Name = "uiLine2";
            this.uiLine2.Size = new System.Drawing.Size(3, 112);
            this.uiLine2.Style = Sunny.UI.UIStyle.Custom;
            this.uiLine2.StyleCustomMode = true;
            this.uiLine2.TabIndex = 3;
            this.uiLine2.Text = "uiLine2";
            // 
            // lpReviewHelp
            // 
            this.lpReviewHelp.Controls.Add(this.btHOnline);
            this.lpReviewHelp.Controls.Add(this.btHWordManagement);
            this.lpReviewHelp.Controls.Add(this.btHSet);
            this.lpReviewHelp.Controls.Add(this.btHAdvice);
            this.lpReviewHelp.Controls.Add(this.btHSubject);
            this.lpReviewHelp.Controls.Add(this.btHVersion);
            this.lpReviewHelp.Controls.Add(this.lbTitle3);
            this.lpReviewHelp.Location = new System.Drawing.Point(503, 2);
            this.lpReviewHelp.Name = "lpReviewHelp";
            this.lpReviewHelp.Size = new System.Drawing.Size(182, 112);
            this.lpReviewHelp.TabIndex = 4;
            // 
            // btHOnline
            // 
            this.btHOnline.FlatAppearance.BorderSize = 0;
            this.btHOnline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHOnline.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btHOnline.ForeColor = System.Drawing.Color.Black;
            this.btHOnline.Image = global::PDFClient.Properties.Resources.在线审校;
            this.btHOnline.Location = new System.Drawing.Point(0, 0);
            this.btHOnline.Margin = new System.Windows.Forms.Padding(0);
            this.btHOnline.Name = "btHOnline";
            this.btHOnline.Size = new System.Drawing.Size(90, 27);
            this.btHOnline.TabIndex = 4;
            this.btHOnline.Text = " 在线审校";
            this.btHOnline.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btHOnline.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btHOnline.UseVisualStyleBackColor = true;
            this.btHOnline.Click += new System.EventHandler(this.BtWeb_Click);
            // 
            // btHWordManagement
            // 
            this.btHWordManagement.FlatAppearance.BorderSize = 0;
            this.btHWordManagement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHWordManagement.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btHWordManagement.ForeColor = System.Drawing.Color.Black;
            this.btHWordManagement.Image = global::PDFClient.Properties.Resources.词库管理;
            this.btHWordManagement.Location = new System.Drawing.Point(90, 0);
            this.btHWordManagement.Margin = new System.Windows.Forms.Padding(0);
            this.btHWordManagement.Name = "btHWordManagement";
            this.btHWordManagement.Size = new System.Drawing.Size(90, 27);
            this.btHWordManagement.TabIndex = 5;
            this.btHWordManagement.Text = " 词库管理";
            this.btHWordManagement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btHWordManagement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btHWordManagement.UseVisualStyleBackColor = true;
            this.btHWordManagement.Click += new System.EventHandler(this.BtWeb_Click);
            // 
            // btHSet
            // 
            this.btHSet.FlatAppearance.BorderSize = 0;
            this.btHSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHSet.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btHSet.ForeColor = System.Drawing.Color.Black;
            this.btHSet.Image = global::PDFClient.Properties.Resources.审校设置;
            this.btHSet.Location = new System.Drawing.Point(0, 27);
            this.btHSet.Margin = new System.Windows.Forms.Padding(0);
            this.btHSet.Name = "btHSet";
            this.btHSet.Size = new System.Drawing.Size(90, 27);
            this.btHSet.TabIndex = 6;
            this.btHSet.Text = " 审校设置";
            this.btHSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btHSet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btHSet.UseVisualStyleBackColor = true;
            this.btHSet.Click += new System.EventHandler(this.BtHSet_Click);
            // 
            // btHAdvice
            // 
            this.btHAdvice.FlatAppearance.BorderSize = 0;
            this.btHAdvice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHAdvice.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btHAdvice.ForeColor = System.Drawing.Color.Black;
            this.btHAdvice.Image = global::PDFClient.Properties.Resources.反馈;
            this.btHAdvice.Location = new System.Drawing.Point(90, 27);
            this.btHAdvice.Margin = new System.Windows.Forms.Padding(0);
            this.btHAdvice.Name = "btHAdvice";
            this.btHAdvice.Size = new System.Drawing.Size(90, 27);
            this.btHAdvice.TabIndex = 8;
            this.btHAdvice.Text = " 问题反馈";
            this.btHAdvice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btHAdvice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btHAdvice.UseVisualStyleBackColor = true;
            this.btHAdvice.Click += new System.EventHandler(this.BtHAdvice_Click);
            // 
            // btHSubject
            // 
            this.btHSubject.FlatAppearance.BorderSize = 0;
            this.btHSubject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHSubject.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btHSubject.ForeColor = System.Drawing.Color.Black;
            this.btHSubject.Image = global::PDFClient.Properties.Resources.学科;
            this.btHSubject.Location = new System.Drawing.Point(0, 54);
            this.btHSubject.Margin = new System.Windows.Forms.Padding(0);
            this.btHSubject.Name = "btHSubject";
            this.btHSubject.Size = new System.Drawing.Size(90, 27);
            this.btHSubject.TabIndex = 9;
            this.btHSubject.Text = " 选择学科";
            this.btHSubject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btHSubject.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btHSubject.UseVisualStyleBackColor = true;
            this.btHSubject.Click += new System.EventHandler(this.BtHSubject_Click);
            // 
            // btHVersion
            // 
            this.btHVersion.FlatAppearance.BorderSize = 0;
            this.btHVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHVersion.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btHVersion.ForeColor = System.Drawing.Color.Black;
            this.btHVersion.Image = global::PDFClient.Properties.Resources.版本;
            this.btHVersion.Location = new System.Drawing.Point(90, 54);
            this.btHVersion.Margin = new System.Windows.Forms.Padding(0);
            this.btHVersion.Name = "btHVersion";
            this.btHVersion.Size = new System.Drawing.Size(90, 27);
            this.btHVersion.TabIndex = 10;
            this.btHVersion.Text = "版本更新";
            this.btHVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btHVersion.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btHVersion.UseVisualStyleBackColor = true;
            this.btHVersion.Click += new System.EventHandler(this.BtHVersion_Click);
            // 
            // lbTitle3
            // 
            this.lbTitle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle3.ForeColor = System.Drawing.Color.DimGray;
            this.lbTitle3.Location = new System.Drawing.Point(3, 81);
            this.lbTitle3.Name = "lbTitle3";
            this.lbTitle3.Size = new System.Drawing.Size(176, 30);
            this.lbTitle3.TabIndex = 7;
            this.lbTitle3.Text = "审校辅助";
            this.lbTitle3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiLine3
            // 
            this.uiLine3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiLine3.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.uiLine3.Location = new System.Drawing.Point(0, 0);
            this.uiLine3.Margin = new System.Windows.Forms.Padding(0);
            this.uiLine3.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiLine3.Name = "uiLine3";
            this.uiLine3.Size = new System.Drawing.Size(996, 36);
            this.uiLine3.Style = Sunny.UI.UIStyle.Custom;
            this.uiLine3.TabIndex = 0;
            this.uiLine3.Text = "温馨提示：可支持对.PDF/.S10/.S92/.MPS/.NPS格式文件审校，不支持扫描及转曲类PDF文件审校；方正书版11以下请提交大样文件进行审校。";
            // 
            // lbUser
            // 
            this.lbUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbUser.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbUser.ForeColor = System.Drawing.Color.Black;
            this.lbUser.Location = new System.Drawing.Point(613, 8);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(250, 25);
            this.lbUser.TabIndex = 3;
            this.lbUser.Text = "登录账号：";
            this.lbUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timerUpload
            // 
            this.timerUpload.Interval = 1000;
            this.timerUpload.Tick += new System.EventHandler(this.timerUpload_Tick);
            // 
            // lpSmartService
            // 
            this.lpSmartService.Controls.Add(this.btCommonFAQ);
            this.lpSmartService.Controls.Add(this.lbTitle4);
            this.lpSmartService.Location = new System.Drawing.Point(697, 2);
            this.lpSmartService.Name = "lpSmartService";
            this.lpSmartService.Size = new System.Drawing.Size(88, 112);
            this.lpSmartService.TabIndex = 6;
            // 
            // btCommonFAQ
            // 
            this.btCommonFAQ.FlatAppearance.BorderSize = 0;
            this.btCommonFAQ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCommonFAQ.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btCommonFAQ.ForeColor = System.Drawing.Color.Black;
            this.btCommonFAQ.Image = global::PDFClient.Properties.Resources.常见问题;
            this.btCommonFAQ.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btCommonFAQ.Location = new System.Drawing.Point(0, 0);
            this.btCommonFAQ.Margin = new System.Windows.Forms.Padding(0);
            this.btCommonFAQ.Name = "btCommonFAQ";
            this.btCommonFAQ.Size = new System.Drawing.Size(78, 81);
            this.btCommonFAQ.TabIndex = 8;
            this.btCommonFAQ.Text = "\r\n\r\n在线客服";
            this.btCommonFAQ.UseVisualStyleBackColor = true;
            this.btCommonFAQ.Click += new System.EventHandler(this.BtWeb_Click);
            // 
            // lbTitle4
            // 
            this.lbTitle4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle4.ForeColor = System.Drawing.Color.DimGray;
            this.lbTitle4.Location = new System.Drawing.Point(3, 81);
            this.lbTitle4.Name = "lbTitle4";
            this.lbTitle4.Size = new System.Drawing.Size(80, 30);
            this.lbTitle4.TabIndex = 1;
            this.lbTitle4.Text = "智能客服";
            this.lbTitle4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiLine4
            // 
            this.uiLine4.Direction = Sunny.UI.UILine.LineDirection.Vertical;
            this.uiLine4.FillColor = System.Drawing.Color.White;
            this.uiLine4.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLine4.LineColor = System.Drawing.Color.Gainsboro;
            this.uiLine4.Location = new System.Drawing.Point(690, 3);
            this.uiLine4.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiLine4.Name = "uiLine4";
            this.uiLine4.Size = new System.Drawing.Size(3, 112);
            this.uiLine4.Style = Sunny.UI.UIStyle.Custom;
            this.uiLine4.StyleCustomMode = true;
            this.uiLine4.TabIndex = 7;
            this.uiLine4.Text = "uiLine4";
            // 
            // btOLogout
            // 
            this.btOLogout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOLogout.FlatAppearance.BorderSize = 0;
            this.btOLogout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btOLogout.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOLogout.ForeColor = System.Drawing.Color.Black;
            this.btOLogout.Image = global::PDFClient.Properties.Resources.login_exit;
            this.btOLogout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOLogout.Location = new System.Drawing.Point(870, 7);
            this.btOLogout.Margin = new System.Windows.Forms.Padding(0);
            this.btOLogout.Name = "btOLogout";
            this.btOLogout.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btOLogout.Size = new System.Drawing.Size(59, 25);
            this.btOLogout.TabIndex = 4;
            this.btOLogout.Text = "退出";
            this.btOLogout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btOLogout.UseVisualStyleBackColor = true;
            this.btOLogout.Click += new System.EventHandler(this.BtOLogout_Click);
            // 
            // btOHelp
            // 
            this.btOHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOHelp.FlatAppearance.BorderSize = 0;
            this.btOHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btOHelp.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOHelp.ForeColor = System.Drawing.Color.Black;
            this.btOHelp.Image = global::PDFClient.Properties.Resources.login_help;
            this.btOHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOHelp.Location = new System.Drawing.Point(931, 7);
            this.btOHelp.Margin = new System.Windows.Forms.Padding(0);
            this.btOHelp.Name = "btOHelp";
            this.btOHelp.Size = new System.Drawing.Size(57, 25);
            this.btOHelp.TabIndex = 5;
            this.btOHelp.Text = "帮助";
            this.btOHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btOHelp.UseVisualStyleBackColor = true;
            this.btOHelp.Click += new System.EventHandler(this.BtOHelp_Click);
            // 
            // MainMenus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 750);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "MainMenus";
            this.Padding = new System.Windows.Forms.Padding(2, 35, 2, 2);
            this.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(219)))), ((int)(((byte)(227)))));
            this.ShowDragStretch = true;
            this.ShowIcon = true;
            this.ShowRadius = false;
            this.ShowShadow = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Style = Sunny.UI.UIStyle.Custom;
            this.Text = "方正智能辅助审校系统";
            this.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(219)))), ((int)(((byte)(227)))));
            this.TitleForeColor = System.Drawing.Color.Black;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainMenus_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainMenus_FormClosed);
            this.Shown += new System.EventHandler(this.MainMenus_Shown);
            this.SizeChanged += new System.EventHandler(this.MainMenus_SizeChanged);
            this.Footer.ResumeLayout(false);
            this.Header.ResumeLayout(false);
            this.lpReview.ResumeLayout(false);
            this.lpContentRetrieval.ResumeLayout(false);
            this.lpReviewHelp.ResumeLayout(false);
            this.lpSmartService.ResumeLayout(false);
            this.ResumeLayout(false);

        } 
        #endregion
    }
}
