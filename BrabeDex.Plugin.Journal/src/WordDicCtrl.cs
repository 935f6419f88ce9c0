/*
 * Shows the results of a check on the active Word document, read from a custom XML tree stored in
 * the document under a given namespace, as category tabs. Setup takes one of two paths. The
 * four-argument constructor confirms that a check ran and found data before it builds tabs. The
 * parameterless constructor followed by InitCtrl builds tabs with no such check. AddPanel gives
 * each category tab named in a stored setting its own WordDicPanel, and all panels share one
 * CharsPane. Init reloads the tree and rebuilds the content-control dictionaries through
 * ControlInformation. IsAccessible reports the outcome, and the resize handlers fit the tabs to
 * the host pane and save that pane's size.
 */
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using BrabeDex.BusinessLogic.DataProcessHelper;
using BrabeDex.Plugin.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Founder.Proofread.Log;

namespace BrabeDex.Plugin.Journal
{
    public class WordDicCtrl : UserControl
    {
        /// <summary>
        /// 当前控件存放容器
        /// </summary>
        private IPluginApplication _pluginApplication = null;

        /// <summary>
        /// nameSpace
        /// </summary>
        private string _nameSpace = "";

        /// <summary>
        /// 当前word
        /// </summary>
        private Document _document = null;
        /// <summary>
        /// contentControl字典
        /// </summary>
        private Dictionary<string, ContentControl> contentControlDict = new Dictionary<string, ContentControl>();

        /// <summary>
        /// noteContentControlDict字典
        /// </summary>
        private Dictionary<string, ContentControl> noteContentControlDict = new Dictionary<string, ContentControl>();
        /// <summary>
        /// 当前面板
        /// </summary>
        private CustomTaskPane pane = null;
        /// <summary>
        /// 类型列表
        /// </summary>
        private HashSet<string> typeClass = new HashSet<string>();
        /// <summary>
        /// 忽略的列的列名
        /// </summary>
        private HashSet<string> ignoreTitle = new HashSet<string>();
        /// <summary>
        /// 错误列表模式
        /// </summary>
        private DataTable dtMode = new DataTable();

        /// <summary>
        /// Prefix for the settings key that SaveAdaptationPaneWidth writes, giving
        /// "WordDicCheckPane".
        /// </summary>
        private string WordDicCheckButton = "WordDicCheck";//按钮id


        private JoinSymbol join = null;
        /// <summary>
        /// Filled by CharsPane.GetModifyList only after Init has passed all of its checks.
        /// </summary>
        private List<string> modifyList = new List<string>();//删除批注List
        private string[] inspectTypes = new string[] { "错误", "可疑", "正确" };//审校类型
        private string typeStr = string.Empty;

        private Dictionary<int, PageStruct> _pageRangedict = new Dictionary<int, PageStruct>();
        private string _type = string.Empty;
        private DataGridViewRow preRow = null;
        private DatagridViewCheckBoxHeaderCell cbHeader = null;
        /// <summary>
        /// Starts at 1 and is replaced with the control's real scale factor on load. Until then the
        /// resize handlers use unscaled margins.
        /// </summary>
        private float _scaleY = 1;
        /// <summary>
        /// One CharsPane is shared by this control and every WordDicPanel that AddPanel creates.
        /// </summary>
        private CharsPane charsPane = null;
        private string paneTitle = string.Empty;
        /// <summary>
        /// Distinct InspectType attribute values collected from the Review nodes of the latest
        /// tree.
        /// </summary>
        private HashSet<string> reviewType = new HashSet<string>();
        /// <summary>
        /// Set when the Review node count is strictly greater than the display limit or the load
        /// limit. Both flags are passed on to GetContentDict.
        /// </summary>
        bool displayLimit = false;
        bool loadLimit = false;
        /// <summary>
        /// Last custom XML tree loaded from the document. Init reloads it, so it can reflect a
        /// newer check than the one the tabs were built from.
        /// </summary>
        XmlNode root = null;
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        private IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabPageWrong;
        private TabPage tabPageMark;
        private TabPage tabPageUnits;
        private TabPage tabPageThouds;
        private TabPage tabPageSensitive;
        private TabPage tabPageOther;

        public WordDicCtrl(IPluginApplication pluginApplication, bool isToggleBotton, string nameSpace, string buttonid)
        {
            try
            {
                InitializeComponent();
                // CharsPane is created first because the HasExecute and HasData checks below are
                // made on it.
                charsPane = new CharsPane(pluginApplication.CesApplication.Application, isToggleBotton,
                    nameSpace, buttonid);
                this._pluginApplication = pluginApplication;
                this._document = this._pluginApplication.CesApplication.Application.ActiveDocument;
                this._nameSpace = nameSpace;
                this._type = buttonid;
                root = Utility.LoadDocCustomTree(_document, _nameSpace, isToggleBotton);
                // There are two early exits. When no check has run, or when it found nothing,
                // IsAccessible becomes false and the method returns before AddPanel, so the tab
                // pages stay empty and no resize handler is attached.
                if (!charsPane.HasExecute(root))
                {
                    MessageBoxEx.Show("无结果，请重新检查。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                // A clean result is told once here, and no tab is built to tell it again.
                if (!charsPane.HasData(root))
                {
                    MessageBoxEx.Show("稿件无错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                // IsAccessible is already true here, so the empty-document exit below leaves it
                // true even though no tabs are built.
                this.IsAccessible = true;

                // Equal start and end positions of the content range mean the body is empty.
                if (_document.Content.Start == _document.Content.End)
                {
                    MessageBoxEx.Show("当前无word文档打开。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                    return;
                }


                // This path hooks the handler that sizes against the "字词符号" pane. InitCtrl hooks
                // the "一键审校" handler instead.
                this.SizeChanged += new EventHandler(WordDicPane_SizeChanged);
                AddPanel();

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Leaves _pluginApplication, _document and charsPane null, so InitCtrl must run before
        /// AddPanel, Init or any resize handler can work.
        /// </summary>
        public WordDicCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 怕别的地方控件初始化失败，没有变为null，导致无法再次调用报错
        /// </summary>
        /// <param name="pluginApplication"></param>
        /// <param name="isToggleBotton"></param>
        /// <param name="nameSpace"></param>
        /// <param name="buttonid"></param>
        public void InitCtrl(IPluginApplication pluginApplication, bool isToggleBotton, string nameSpace, string buttonid)
        {
            // Unlike the constructor, this path skips the HasExecute and HasData checks and always
            // sets IsAccessible to true before building the tabs.
            charsPane = new CharsPane(pluginApplication.CesApplication.Application, isToggleBotton,
                 nameSpace, buttonid);
            _pluginApplication = pluginApplication;
            _document = this._pluginApplication.CesApplication.Application.ActiveDocument;
            _nameSpace = nameSpace;
            _type = buttonid;
            this.IsAccessible = true;
            this.SizeChanged += new EventHandler(OneClickPane_SizeChanged);
            AddPanel();
        }
        /// <summary>
        /// 初始化标签页
        /// </summary>
        private void AddPanel()
        {
            // The setting is one string. Each tab is kept when that string contains the tab's Text
            // as a substring. For example, a value that includes "标点符号" keeps the punctuation tab.
            string journalReviews = FileSetting.GetSetting(StringDefinition.JournalReviewpropertyKey, StringDefinition.JournalWordicCheckKey);
            if (journalReviews.Contains(tabPageWrong.Text))
            {
                // Each kept tab gets a panel built with the shared CharsPane and its own category
                // key. The panel is docked to fill the page and then initialised with Init(false).
                WordDicPanel wrongForm = new WordDicPanel();
                wrongForm.InitCtrl(_pluginApplication, _nameSpace, charsPane, StringDefinition.journalWrong);
                tabPageWrong.Controls.Add(wrongForm);
                wrongForm.Dock = DockStyle.Fill;
                wrongForm.Init(false);
            }
            else
            {
                // A removed tab no longer takes up a position in the tab control, so the
                // SelectedIndex of every later tab moves down by one.
                tabControl1.TabPages.Remove(tabPageWrong);
            }
            if (journalReviews.Contains(tabPageMark.Text))
            {
                WordDicPanel wrongForm = new WordDicPanel();
                wrongForm.InitCtrl(_pluginApplication, _nameSpace, charsPane, StringDefinition.journalMark);
                tabPageMark.Controls.Add(wrongForm);
                wrongForm.Dock = DockStyle.Fill;
                wrongForm.Init(false);
            }
            else
            {
                tabControl1.TabPages.Remove(tabPageMark);
            }

            if (journalReviews.Contains(tabPageUnits.Text))
            {
                WordDicPanel wrongForm = new WordDicPanel();
                wrongForm.InitCtrl(_pluginApplication, _nameSpace, charsPane, StringDefinition.journalUnit);
                tabPageUnits.Controls.Add(wrongForm);
                wrongForm.Dock = DockStyle.Fill;
                wrongForm.Init(false);
            }
            else
            {
                tabControl1.TabPages.Remove(tabPageUnits);
            }

            if (journalReviews.Contains(tabPageThouds.Text))
            {
                WordDicPanel wrongForm = new WordDicPanel();
                wrongForm.InitCtrl(_pluginApplication, _nameSpace, charsPane, StringDefinition.journalThoud);
                tabPageThouds.Controls.Add(wrongForm);
                wrongForm.Dock = DockStyle.Fill;
                wrongForm.Init(false);
            }
            else
            {
                tabControl1.TabPages.Remove(tabPageThouds);
            }

            if (journalReviews.Contains(tabPageSensitive.Text))
            {
                WordDicPanel wrongForm = new WordDicPanel();
                wrongForm.InitCtrl(_pluginApplication, _nameSpace, charsPane, StringDefinition.journalSentive);
                tabPageSensitive.Controls.Add(wrongForm);
                wrongForm.Dock = DockStyle.Fill;
                wrongForm.Init(false);
            }
            else
            {
                tabControl1.TabPages.Remove(tabPageSensitive);
            }
            if (journalReviews.Contains(tabPageOther.Text))
            {
                WordDicPanel wrongForm = new WordDicPanel();
                wrongForm.InitCtrl(_pluginApplication, _nameSpace, charsPane, StringDefinition.journalOther);
                tabPageOther.Controls.Add(wrongForm);
                wrongForm.Dock = DockStyle.Fill;
                wrongForm.Init(false);
            }
            else
            {
                tabControl1.TabPages.Remove(tabPageOther);
            }
        }
        /// <summary>
        /// 初始化字词符号列表
        /// </summary>
        /// <param name="isToggleBotton"></param>
        /// <param name="buttonid"></param>
        public void Init(bool isToggleBotton, string buttonid = "")
        {
            try
            {
                // Reloading the tree means a check made after construction is picked up here.
                root = Utility.LoadDocCustomTree(_document, _nameSpace, isToggleBotton);
                if (!charsPane.HasExecute(root))
                {
                    MessageBoxEx.Show("无结果，请重新检查。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                if (!charsPane.HasData(root))
                {
                    MessageBoxEx.Show("稿件无错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                //初始化构建列表中的结果
                ControlInformation(root);
                // A check can have run and produced data that no longer matches the document. That
                // case ends here with IsAccessible set to false.
                if (!charsPane.HasResult(root, dtMode, typeClass))
                {
                    MessageBoxEx.Show("结果已失效。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                modifyList = charsPane.GetModifyList();
                this.IsAccessible = true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// 初始化具体信息
        /// </summary>
        /// <param name="root"></param>
        public void ControlInformation(XmlNode root)
        {
            // The XPath needs a prefix bound to the document's namespace. The "a" prefix is local
            // to this query.
            string prefix = "a";
            XmlNamespaceManager xn_manager = new XmlNamespaceManager(root.OwnerDocument.NameTable);
            xn_manager.AddNamespace(prefix, _nameSpace);
            // The content dictionaries and typeClass are emptied first, so a call that fails later
            // leaves no results from an earlier tree.
            dtMode.Clear();

            if (contentControlDict.Count != 0)
            {
                contentControlDict.Clear();
            }
            if (noteContentControlDict.Count != 0)
            {
                noteContentControlDict.Clear();
            }
            if (typeClass.Count != 0)
            {
                typeClass.Clear();
            }

            XmlNodeList result = null;
            try
            {
                // Selects every Review element at any depth under root that has the InspectType
                // attribute. Elements without that attribute are not counted toward either limit.
                result = root.SelectNodes(string.Format(".//{0}:{1}[@{2}]", prefix, "Review", CommonDefinition.InspectType), xn_manager);
                string tmp;
                reviewType.Clear();
                displayLimit = false;
                loadLimit = false;
                foreach (XmlNode one in result)
                {
                    tmp = one.Attributes[CommonDefinition.InspectType].Value;
                    reviewType.Add(tmp);
                }
                // The comparisons are strict. A count exactly equal to a limit does not set its
                // flag.
                if (result.Count > StringDefinition.ResultsDisplayLimit)
                {
                    displayLimit = true;
                }
                if (result.Count > StringDefinition.LoadDataLimit)
                {
                    loadLimit = true;
                }
                // GetContentDict receives the collected types and the two flags, fills both
                // dictionaries, and returns the types it actually found content for.
                List<string> curReviewTypes = charsPane.GetContentDict(reviewType, ref contentControlDict, ref noteContentControlDict, displayLimit, loadLimit);
                typeClass = new HashSet<string>(curReviewTypes);
                // Types with no matching content controls leave dtMode empty, and HasResult then
                // sees no rows.
                if (typeClass.Count == 0 || (contentControlDict.Count == 0 && noteContentControlDict.Count == 0))//防止有类型但是没数据的情况
                {
                    dtMode.Clear();
                    return;
                }

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        #region 适应界面宽度
        void WordDicPane_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler looks the pane up by title each time. If no pane has that title it
                // returns without resizing and without saving anything.
                pane = _pluginApplication.CesApplication.GetPane("字词符号");
                if (pane == null)
                {
                    return;
                }
                // The margin scales with _scaleY. At a scale of 1.5, 9 pixels are taken off the
                // pane's right edge and the left offset becomes (int)4.5, which is 4.
                int width = pane.Control.Right - (int)(6 * _scaleY);
                this.tabControl1.Location = new System.Drawing.Point((int)(3 * _scaleY), 0);
                this.tabControl1.Width = width;
                this.tabControl1.Height = pane.Control.Bottom;
                SaveAdaptationPaneWidth();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        void OneClickPane_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                pane = _pluginApplication.CesApplication.GetPane("一键审校");
                if (pane == null)
                {
                    return;
                }
                // Width comes from the parent control's right edge rather than from the pane. The
                // tab control sits 3 scaled pixels down and is 80 scaled pixels shorter than the
                // pane, for example 100 pixels shorter at a scale of 1.25.
                int width = this.Parent.Right - (int)(6 * _scaleY);
                this.tabControl1.Location = new System.Drawing.Point((int)(3 * _scaleY), (int)(3 * _scaleY));
                this.tabControl1.Width = width;
                this.tabControl1.Height = pane.Control.Bottom - (int)(80 * _scaleY);
                SaveAdaptationPaneWidth();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        #endregion

        /// <summary>
        /// 保存原文，稿件内容面板的宽度，主要用于点击收藏弹出编辑窗体时，自适应编辑界面大小，先存再读取面板宽度
        /// </summary>
        private void SaveAdaptationPaneWidth()
        {
            if (_pluginApplication == null)
            {
                return;
            }
            // Records whichever pane PaneOpened returns, which need not be the pane that was just
            // used for sizing.
            CustomTaskPane paneorigedta = _pluginApplication.CesApplication.PaneOpened();
            if (paneorigedta == null)
            {
                return;
            }
            string position = paneorigedta.DockPosition.ToString();
            int width = paneorigedta.Width;
            string widthSetting = width.ToString();
            string heightSetting = paneorigedta.Height.ToString();
            // Saves a value such as "DockPosition:Right;Width:400;Height:660", which overwrites
            // the value saved on the previous resize.
            string valueSettingFormat = string.Format("DockPosition:{0};Width:{1};Height:{2}", position, widthSetting, heightSetting);
            FileSetting.SetSystemSetting(WordDicCheckButton + "Pane", valueSettingFormat);
        }

        private void WordDicCtrl_Load(object sender, EventArgs e)
        {
            // The resize handlers multiply their margins and offsets by this value.
            _scaleY = FormHandle.ScaleY(this);
        }


        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tabIndex = tabControl1.SelectedIndex;
            switch (tabIndex)
            {
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        break;
                    }
                case 2:
                    {
                        break;
                    }
                case 3:
                    {
                        break;
                    }
                case 4:
                    {
                        break;
                    }

                default:
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Text of each tab is the string that AddPanel looks for in the review setting, so
        /// renaming a tab changes which setting value keeps it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPageWrong = new TabPage();
            this.tabPageMark = new TabPage();
            this.tabPageUnits = new TabPage();
            this.tabPageThouds = new TabPage();
            this.tabPageSensitive = new TabPage();
            this.tabPageOther = new TabPage();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageWrong);
            this.tabControl1.Controls.Add(this.tabPageMark);
            this.tabControl1.Controls.Add(this.tabPageUnits);
            this.tabControl1.Controls.Add(this.tabPageThouds);
            this.tabControl1.Controls.Add(this.tabPageSensitive);
            this.tabControl1.Controls.Add(this.tabPageOther);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(400, 660);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageWrong
            // 
            this.tabPageWrong.Location = new System.Drawing.Point(4, 26);
            this.tabPageWrong.Name = "tabPageWrong";
            this.tabPageWrong.Padding = new Padding(3);
            this.tabPageWrong.Size = new System.Drawing.Size(392, 630);
            this.tabPageWrong.TabIndex = 0;
            this.tabPageWrong.Text = "错别字";
            this.tabPageWrong.UseVisualStyleBackColor = true;
            // 
            // tabPageMark
            // 
            this.tabPageMark.Location = new System.Drawing.Point(4, 22);
            this.tabPageMark.Name = "tabPageMark";
            this.tabPageMark.Padding = new Padding(3);
            this.tabPageMark.Size = new System.Drawing.Size(392, 634);
            this.tabPageMark.TabIndex = 1;
            this.tabPageMark.Text = "标点符号";
            this.tabPageMark.UseVisualStyleBackColor = true;
            // 
            // tabPageUnits
            // 
            this.tabPageUnits.Location = new System.Drawing.Point(4, 22);
            this.tabPageUnits.Name = "tabPageUnits";
            this.tabPageUnits.Padding = new Padding(3);
            this.tabPageUnits.Size = new System.Drawing.Size(392, 634);
            this.tabPageUnits.TabIndex = 2;
            this.tabPageUnits.Text = "量和单位";
            this.tabPageUnits.UseVisualStyleBackColor = true;
            // 
            // tabPageThouds
            // 
            this.tabPageThouds.Location = new System.Drawing.Point(4, 22);
            this.tabPageThouds.Name = "tabPageThouds";
            this.tabPageThouds.Padding = new Padding(3);
            this.tabPageThouds.Size = new System.Drawing.Size(392, 634);
            this.tabPageThouds.TabIndex = 3;
            this.tabPageThouds.Text = "千分位";
            this.tabPageThouds.UseVisualStyleBackColor = true;
            // 
            // tabPageSensitive
            // 
            this.tabPageSensitive.Location = new System.Drawing.Point(4, 22);
            this.tabPageSensitive.Name = "tabPageSensitive";
            this.tabPageSensitive.Padding = new Padding(3);
            this.tabPageSensitive.Size = new System.Drawing.Size(392, 634);
            this.tabPageSensitive.TabIndex = 4;
            this.tabPageSensitive.Text = "敏感词";
            this.tabPageSensitive.UseVisualStyleBackColor = true;
            // 
            // tabPageOther
            // 
            this.tabPageOther.Location = new System.Drawing.Point(4, 22);
            this.tabPageOther.Name = "tabPageOther";
            this.tabPageOther.Padding = new Padding(3);
            this.tabPageOther.Size = new System.Drawing.Size(392, 634);
            this.tabPageOther.TabIndex = 5;
            this.tabPageOther.Text = "其他";
            this.tabPageOther.UseVisualStyleBackColor = true;
            // 
            // WordDicCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "WordDicCtrl";
            this.Size = new System.Drawing.Size(400, 660);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }

}
