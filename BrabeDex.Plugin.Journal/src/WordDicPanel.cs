/*
 * Shows the proofreading results stored in the document's custom XML under one namespace, and lets
 * the user modify, clear, ignore, export or report the results they check. Init loads the XML
 * tree. ControlInformation asks CharsPane to map content-control IDs to Word ContentControls and
 * to build the result table dtMode. PanelRefresh then binds a filtered view of dtMode, sorted by
 * RangeStart, to dgvSymbol. A checkbox column inserted at index 0 on Load holds the user's choice.
 * TypeSelect reads that column to enable the buttons and to compute intersectTypes, and
 * ModifyOrClear and the ignore worker act on the checked rows, edit Word ranges and the review
 * XML, and remove handled rows from the grid. Entering a content control in Word selects the
 * matching grid row, so the document and the grid stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using BrabeDex.Common.Utilities;
using BrabeDex.Plugin.Core;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Word = Microsoft.Office.Interop.Word;
using static BrabeDex.Common.StringDefinition;
using Document = Microsoft.Office.Interop.Word.Document;


namespace BrabeDex.Plugin.Journal
{
    public partial class WordDicPanel : UserControl
    {

        /// <summary>
        /// Host plugin object, set in InitCtrl; every call that reaches Word or the task panes goes
        /// through its CesApplication, so it stays null until InitCtrl runs.
        /// </summary>
        private IPluginApplication _pluginApplication;
        /// <summary>
        /// The active document at the time InitCtrl ran; the ContentControlOnEnter handler is
        /// attached to this document object only, and all ranges and XML saves target it.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document _document;
        /// <summary>
        /// XML namespace URI bound to the prefix "a" or "d" in every XPath query here, and passed
        /// along when the review tree is saved back to the document.
        /// </summary>
        private string _nameSpace = "";
        /// <summary>
        /// Content-control ID to control. After ControlInformation it also holds the footnote and
        /// endnote controls, appended after the body entries in range-start order. Grid rows find
        /// their Word range through the ContentId key.
        /// </summary>
        private Dictionary<string, ContentControl> contentControlDict = new Dictionary<string, ContentControl>();
        /// <summary>
        /// Footnote and endnote controls, kept apart so they can be sorted by position before being
        /// merged into contentControlDict; GetMode also receives them separately.
        /// </summary>
        private Dictionary<string, ContentControl> noteContentControlDict = new Dictionary<string, ContentControl>();
        /// <summary>
        /// Inspect-type names that build the grid's row filter; ControlInformation replaces it with
        /// catagarylst when that list is not empty.
        /// </summary>
        private HashSet<string> typeClass = new HashSet<string>();
        /// <summary>
        /// Contents ignored by the latest ignore run; after the worker finishes, Ignore deletes
        /// every grid row whose Content, without the footnote marker, is in this set.
        /// </summary>
        private HashSet<string> ignoreTitle = new HashSet<string>();
        /// <summary>
        /// Result table behind the grid; its DefaultView carries the filter and the RangeStart
        /// sort, and rows are removed through their DataRowView so the grid updates with them.
        /// </summary>
        DataTable dtMode = new DataTable();
        /// <summary>
        /// Inspect types that support automatic modification, from charsPane.GetModifyList.
        /// GetTypes reads positions 0, 1, 3 and 4, and btnModify_Click reads position 1.
        /// </summary>
        List<string> modifyList = new List<string>();
        /// <summary>
        /// InspectCategory values. Index 0 colours exported rows red, and index 2 is hidden by the
        /// Suspicious filter and skipped by the thousands fix and by export.
        /// </summary>
        private string[] inspectTypes = new string[] { "错误", "可疑", "正确" };
        /// <summary>
        /// Inspect types of the checked rows that also appear in modifyList; recomputed by
        /// TypeSelect and by the header checkbox, and it decides whether btnModify is enabled.
        /// </summary>
        List<string> intersectTypes = new List<string>();
        /// <summary>
        /// Page lookup keyed by range position, filled by PaneCommon.PageRangeDict during export;
        /// AddContent reads it as well.
        /// </summary>
        private Dictionary<int, PageStruct> _pageRangedict = new Dictionary<int, PageStruct>();
        /// <summary>
        /// Connector choice taken from the ConnectorTypes dialog and passed to SetConnectives when
        /// connector results are modified.
        /// </summary>
        JoinSymbol join = null;
        /// <summary>
        /// Row whose checkbox was last set by entering a content control in Word, so the next entry
        /// can uncheck it first.
        /// </summary>
        DataGridViewRow preRow = null;
        /// <summary>
        /// Button id given to the constructor; prefixes the column-width setting key and is passed
        /// to the operation record.
        /// </summary>
        private string _type = string.Empty;
        /// <summary>
        /// DPI factor from FormHandle.ScaleY, set on Load and used to scale every layout offset; it
        /// stays 1 until Load runs.
        /// </summary>
        float _scaleY = 1f;
        /// <summary>
        /// Title of the open pane, captured during layout and used as the sheet name of the
        /// exported workbook.
        /// </summary>
        string paneTitle = string.Empty;
        /// <summary>
        /// Custom header cell of the checkbox column; its _checked flag mirrors "every row checked"
        /// and decides whether export takes all rows.
        /// </summary>
        DatagridViewCheckBoxHeaderCell cbHeader;
        CharsPane charsPane = null;
        /// <summary>
        /// Passed to GetContentDict and GetMode; ControlInformation sets each one false when the
        /// Review node count exceeds its StringDefinition limit, and Time_Tick reloads with the
        /// load limit off.
        /// </summary>
        bool displayLimit, loadLimit;
        /// <summary>
        /// Custom XML tree loaded by Init; Time_Tick reuses it to rebuild the table.
        /// </summary>
        private System.Xml.XmlNode root;
        /// <summary>
        /// Distinct inspectType attribute values found on Review nodes; this is the input that
        /// GetContentDict uses to collect controls.
        /// </summary>
        HashSet<string> reviewType = new HashSet<string>();
        /// <summary>
        /// One-shot timer: Time_Tick disables, disposes and nulls it before reloading, so the
        /// reload runs once per timer.
        /// </summary>
        Timer timer = new Timer();
        private List<string> catagarylst = new List<string>();//分类类型

        /// <summary>
        /// Builds the controls only. Handlers that reach Word need InitCtrl to have run first;
        /// SaveAdaptationColumnWidth returns early while _pluginApplication is null.
        /// </summary>
        public WordDicPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 单独作为窗格（学术名词）：显示 nameSpace 下的全部结果
        /// </summary>
        public WordDicPanel(IPluginApplication pluginApplication, bool isToggleBotton, string nameSpace, string buttonid) : this()
        {
            // The CharsPane gets the same application, toggle flag, namespace and button id; the
            // empty category list means the type filter comes from the results themselves.
            InitCtrl(pluginApplication, nameSpace, new CharsPane(pluginApplication.CesApplication.Application, isToggleBotton, nameSpace, buttonid), new List<string>());
            _type = buttonid;
            // Init runs inside the constructor, so the grid is filled before the control's Load
            // event inserts the checkbox column.
            Init(isToggleBotton);
        }

        /// <summary>
        /// 态控件应用到的文档的对象
        /// </summary>
        /// <param name="pluginApplication">插件IPlugin对象</param>
        /// <param name="nameSpace">审校数据保存的命名空间</param>
        public void InitCtrl(IPluginApplication pluginApplication, string nameSpace, CharsPane cp, List<string> cagrylst)
        {
            // InitCtrl must run before Init, because Init and ControlInformation read _document,
            // _nameSpace and charsPane.
            _pluginApplication = pluginApplication;
            _document = _pluginApplication.CesApplication.Application.ActiveDocument;
            _nameSpace = nameSpace;
            this.charsPane = cp;
            this.SizeChanged += new System.EventHandler(this.EmbeddedPanel_SizeChanged);
            // Entering a content control in this document drives grid selection; switching to
            // another document does not move the subscription.
            _document.ContentControlOnEnter += ActiveDocument_ContentControlOnEnter;
            catagarylst = cagrylst;
        }

        /// <summary>
        /// 初始化右侧导航栏
        /// </summary>
        public void Init(bool isToggleBotton, string catagery = "")
        {
            try
            {
                // Reads the review tree for _nameSpace from the document; HasExecute and HasData
                // below judge this tree.
                root = Utility.LoadDocCustomTree(_document, _nameSpace, isToggleBotton);
                // If no check has been run, the user is told to check again and the panel is
                // marked not accessible.
                if (!charsPane.HasExecute(root))
                {
                    MessageBoxEx.Show("无结果，请重新检查。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                }
                else
                {
                    // A check ran but found nothing, so the user is told the manuscript has no
                    // errors.
                    if (!charsPane.HasData(root))
                    {
                        MessageBoxEx.Show("稿件无错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                        this.IsAccessible = false;
                        return;
                    }
                    else
                    {
                        // modifyList is read only after the grid is filled, and it must be set
                        // before any modify or type lookup.
                        ControlInformation(root);
                        modifyList = charsPane.GetModifyList();
                        this.IsAccessible = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure is only logged, so the panel keeps whatever grid state it had
                // before.
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 根据批注类别显示相应的控件属性
        /// </summary>
        /// <param name="root">读取控件属性</param>
        public void ControlInformation(System.Xml.XmlNode root)
        {
            // Prefix "a" is bound to _nameSpace so the XPath below can address the namespaced
            // Review elements.
            string pre = "a";
            System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(root.OwnerDocument.NameTable);
            ns.AddNamespace(pre, _nameSpace);
            // Every collection filled from the previous load is cleared first, so reloading does
            // not mix old and new results.
            dtMode.Clear();
            if (0 != contentControlDict.Count)
            {
                contentControlDict.Clear();
            }
            if (0 != noteContentControlDict.Count)
            {
                noteContentControlDict.Clear();
            }
            if (0 != typeClass.Count)
            {
                typeClass.Clear();
            }
            System.Xml.XmlNodeList nodes = null;
            try
            {

                // Expands to ".//a:Review[@inspectType]", which selects every Review element
                // anywhere under root that carries an inspectType attribute.
                nodes = root.SelectNodes(string.Format(".//{0}:{1}[@{2}]", pre, nameof(Review), nameof(Review.inspectType)), ns);
                reviewType.Clear();
                foreach (System.Xml.XmlNode reviewNode in nodes)
                {
                    // The HashSet keeps each type once; for example, three nodes of type A and one
                    // of type B give {A, B}.
                    string reviewtype = reviewNode.Attributes[nameof(Review.inspectType)].Value.ToString();
                    reviewType.Add(reviewtype);
                }

                // More results than the display limit switch displayLimit off, and more than the
                // load limit switch loadLimit off; both flags then shape what CharsPane returns.
                if (nodes.Count > StringDefinition.ResultsDisplayLimit)
                {
                    this.displayLimit = false;
                }
                if (nodes.Count > StringDefinition.LoadDataLimit)
                {
                    this.loadLimit = false;
                }
                // Both dictionaries are filled by reference; the returned names become the type
                // filter.
                var restulColls = charsPane.GetContentDict(reviewType, ref contentControlDict, ref noteContentControlDict, displayLimit, loadLimit);
                typeClass = new HashSet<string>(restulColls);
                // With no types, or with no controls found, the table is left empty and the grid
                // is not rebound.
                if (0 == typeClass.Count || (0 == contentControlDict.Count && 0 == noteContentControlDict.Count))
                {
                    dtMode.Clear();
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return;
            }

            //合并脚注尾注与其他类型的集合
            try
            {
                // Note controls are ordered by their start position and appended after the body
                // controls; a key already present makes Add throw, and the catch below then only
                // logs.
                var noteCnt = noteContentControlDict.OrderBy(n => n.Value.Range.Start).ToList();
                foreach (var cnt in noteCnt)
                {
                    contentControlDict.Add(cnt.Key, cnt.Value);
                }
                // The table is built only after the merge, so every row's ContentId can be
                // resolved through contentControlDict.
                dtMode = charsPane.GetMode(root, contentControlDict, noteContentControlDict, displayLimit, loadLimit);
                // A category list given to InitCtrl overrides the types found in the results.
                if(catagarylst.Count>0)
                {
                    typeClass= new HashSet<string>(catagarylst);
                }
                PanelRefresh(typeClass);
                ShowResultMessage(typeClass.Count.ToString(), false, nodes.Count);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

        }

        /// <summary>
        /// 界面刷新
        /// </summary>
        /// <param name="typeCount">错误类型</param>
        private void PanelRefresh(HashSet<string> typeCount)
        {
            // The context menu with the display options and "select same" is attached only once
            // results are shown.
            dgvSymbol.ContextMenuStrip = typeMenu;
            string selectStr = string.Empty;
            if (0 == typeCount.Count)
            {
                // With no types, the filter matches on a fixed category value instead.
                selectStr = string.Format("InspectCategory = '{0}'", "不显示内容");
            }
            else
            {
                bool initFlag = true;
                foreach (string typeStr in typeCount)
                {
                    if (initFlag)
                    {
                        // Each type becomes a prefix match joined by "or"; for {A, B} the filter
                        // is "InspectType LIKE 'A%' or InspectType LIKE 'B%'", so a row typed
                        // "A(x)" also matches A.
                        selectStr = string.Format("InspectType LIKE '{0}%'", typeStr);
                    }
                    else
                    {
                        string str2 = string.Format(" or InspectType LIKE '{0}%'", typeStr);
                        selectStr += str2;
                    }
                    initFlag = false;
                }
            }
            // Sorting by RangeStart lists the results in document order.
            dtMode.DefaultView.Sort = "RangeStart ASC";
            var view = dtMode.DefaultView;
            view.RowFilter = selectStr;
            dgvSymbol.DataSource = view;
            // Rebinding leaves nothing selected, so the action buttons are disabled until
            // TypeSelect finds checked rows.
            dgvSymbol.ClearSelection();
            this.btnModify.Enabled = false;
            this.btnReset.Enabled = false;
            this.btnLocalIgnore.Enabled = false;
            // The suspicious-only option is shown as active after every refresh.
            Suspicious.Checked = true;
            All.Checked = false;
        }

        /// <summary>
        /// 设置消息
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="isSelect">是否选中</param>
        /// <param name="errCount">错误数量</param>
        private void ShowResultMessage(string msg, bool isSelect, int errCount = 0)
        {
            string str = string.Empty;
            if (!isSelect)
            {
                // The summary counts the rows visible after the filter, not the number of XML
                // nodes.
                int count = dgvSymbol.RowCount != 0 ? dgvSymbol.RowCount : 0;
                str = string.Format("检查结果：共{0}处错误", count);
            }
            else
            {
                // On a selection, the label shows the rule text passed in msg.
                str = string.Format("建议规则：{0}", msg);
            }
            lbText.Text = str;
        }

        private void WordDicPanel_SizeChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Lays out against the currently open pane; Time_Tick also calls this directly
                // with null arguments.
                var paneOpened = _pluginApplication.CesApplication.PaneOpened();
                if (paneOpened != null)
                {
                    int y = 0;
                    // 6 scaled pixels are kept free on the right; at a scale of 1.5 a pane whose
                    // right edge is 400 gives a width of 391.
                    int controlWidth = paneOpened.Control.Right-(int)(6 * _scaleY);

                    flowLayoutPanel2.Location = new Point((int)(3f * _scaleY), (int)(3 * _scaleY));
                    // GetPanelLocation's result is used as the bottom edge of the buttons, so the
                    // height becomes that value minus the top; for example, a top of 3 and a
                    // result of 37 give a height of 34.
                    y += FormHandle.GetPanelLocation(ref flowLayoutPanel2);
                    flowLayoutPanel2.Height = y - flowLayoutPanel2.Location.Y;
                    flowLayoutPanel2.Width = controlWidth;
                    dgvSymbol.Location = new Point((int)(3f * _scaleY), flowLayoutPanel2.Bottom + (int)(2f * _scaleY));
                    // The grid takes the pane height left below the buttons, minus the label's
                    // height, so the label fits underneath.
                    dgvSymbol.Height = paneOpened.Control.Bottom - (flowLayoutPanel2.Bottom + lbText.Height);
                    dgvSymbol.Width = controlWidth;
                    lbText.Location = new Point((int)(3f * _scaleY), dgvSymbol.Bottom);
                    lbText.Width = controlWidth;
                    SaveAdaptationColumnWidth();
                    // The pane title is stored here so that export can name its sheet after it.
                    paneTitle = paneOpened.Title;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Attached in InitCtrl; it looks for the pane under either of two titles and sizes the
        /// controls from this control's Parent, so a null Parent ends in the catch.
        /// </summary>
        private void EmbeddedPanel_SizeChanged(object sender, System.EventArgs e)//winform面板上的控件定位
        {
            try
            {
                
                var paneOpened = _pluginApplication.CesApplication.GetPane("字词符号");
                if (paneOpened == null)
                {
                    paneOpened = _pluginApplication.CesApplication.GetPane("一键审校");
                }
                if (paneOpened != null)
                {
                    int y = 0;
                    int controlWidth = this.Parent.Right - (int)(6 * _scaleY);
                    flowLayoutPanel2.Location = new Point((int)(3f * _scaleY), (int)(3 * _scaleY));
                    y += FormHandle.GetPanelLocation(ref flowLayoutPanel2);
                    flowLayoutPanel2.Height = y - flowLayoutPanel2.Location.Y;
                    flowLayoutPanel2.Width = controlWidth;
                    lbText.Width = controlWidth;
                    // The button strip is then forced to a fixed 500 by 34, which overrides the
                    // width and height computed just above.
                    flowLayoutPanel2.Size = new Size(500, 34);
                    dgvSymbol.Location = new Point((int)(3f * _scaleY), flowLayoutPanel2.Bottom + (int)(2f * _scaleY));
                    // The grid also leaves 30 scaled pixels at the bottom beyond the label's
                    // height.
                    dgvSymbol.Height = this.Parent.Bottom - (flowLayoutPanel2.Bottom + lbText.Height) - (int)(30 * _scaleY);
                    dgvSymbol.Width = controlWidth;
                    lbText.Location = new Point((int)(3f * _scaleY), dgvSymbol.Bottom);


                    // Every layout pass also saves the column widths and the pane geometry.
                    SaveAdaptationColumnWidth();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

        }

        private void dgvSymbol_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                // An empty grid has no current cell, so the handler returns before reading it.
                if (dgvSymbol.Rows.Count == 0)
                {
                    return;
                }
                int Seletedindex = 0;
                Seletedindex = dgvSymbol.CurrentCell.RowIndex;
                // Moves Word to the content control of the current row; ShowDifferentType detaches
                // this handler before it rebinds the grid.
                charsPane.ActiveContent(dgvSymbol, contentControlDict, Seletedindex);
                string rule = dgvSymbol.Rows[Seletedindex].Cells["Rule"].Value.ToString();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void ActiveDocument_ContentControlOnEnter(ContentControl ContentControl)
        {
            // If the selected row already belongs to this control, nothing needs to change, which
            // stops grid and document from re-selecting each other.
            if (dgvSymbol.CurrentCell != null && dgvSymbol.SelectedRows.Count > 0)
            {
                var currentSeleted = dgvSymbol.SelectedRows[0];
                var currentSeletedContentId = currentSeleted.Cells["ContentId"].Value.ToString();
                if (currentSeletedContentId.Equals(ContentControl.ID))
                {
                    return;
                }
            }

            // While MouseAndKeyEvent.Down() reports a held input, the document-driven selection is
            // skipped.
            if (MouseAndKeyEvent.Down())
            {
                return;
            }
            // Screen updating is off during the search and selection and is switched back on at
            // the end of the handler.
            _document.Application.ScreenUpdating = false;
            // The grid is made writable only so the checkbox cell values can be set, and it is set
            // read-only again at the end.
            dgvSymbol.ReadOnly = false;
            string currentContentID = ContentControl.ID;
            dgvSymbol.ClearSelection();
            if (contentControlDict.ContainsKey(currentContentID))
            {
                if (0 != dgvSymbol.Rows.Count)
                {
                    if (null != preRow)
                    {
                        // Only one row is checked from the document side at a time; the previous
                        // one is unchecked first.
                        preRow.Cells[0].Value = false;
                    }
                    // Linear search by ContentId; the first matching row wins.
                    for (int i = 0; i < dgvSymbol.Rows.Count; i++)
                    {
                        if (currentContentID.Equals(dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString()))
                        {
                            ReviewCommonLogic.SetFirstDisplayedScrollingRowIndex(dgvSymbol, i);
                            dgvSymbol.Rows[i].Cells["Id"].Selected = true;
                            dgvSymbol.Rows[i].Selected = true;
                            dgvSymbol.Rows[i].Cells[0].Value = true;
                            contentControlDict[currentContentID].Range.Select();
                            preRow = dgvSymbol.Rows[i];
                            // True when every type in typeClass is one of the formatSubject types;
                            // the label then shows the row's rule instead of the result count.
                            var result = typeClass.All(t => StringDefinition.formatSubject.Any(f => f == t));
                            if (result)
                            {
                                ShowResultMessage(dgvSymbol.Rows[i].Cells["Rule"].Value.ToString(), true, 0);
                            }
                            else
                            {
                                ShowResultMessage(typeClass.Count.ToString(), false, 0);
                            }
                            // The operation record pairs the entered control with the ContentId of
                            // the row just above it; a match on row 0 records nothing. For
                            // example, a match at row 4 records row 3's id.
                            if (i <= 0)
                            {
                                break;
                            }
                            i--;
                            var lookUp = dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString();
                            Utility.SaveOperationRecord(_document, _type, currentContentID, lookUp);
                            break;
                        }
                    }
                    string sele = "";
                    // Refreshes the button states for the newly checked row; the count it returns
                    // is not needed here.
                    int seletedCount = TypeSelect(ref sele);
                }
            }
            dgvSymbol.ReadOnly = true;
            _document.Application.ScreenUpdating = true;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the whole result list from the document's XML, using false as the toggle
            // flag.
            Init(false);
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            string nonModifiable_content = "";
            // TypeSelect counts the checked rows and appends each checked row whose Revisability
            // is false, so one such row blocks the whole modify.
            var seletedCount = TypeSelect(ref nonModifiable_content);
            if (!string.IsNullOrEmpty(nonModifiable_content))
            {
                string contentList = string.Format("您选中的记录包含\"无效建议内容\"的数据，因此无法进行自动修改，如下：\n\n{0}\n请重新选择需要修改的记录，再执行\"自动修改\"功能", nonModifiable_content);
                MessageBoxEx.Show(contentList, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return;
            }

            // Zero means that no row is checked or that TypeSelect failed.
            if (seletedCount == 0)
            {
                MessageBoxEx.Show("请选中其中一条记录!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return;
            }
            // Only a batch of more than one row asks for confirmation.
            if (seletedCount > 1)
            {
                var clickResult = MessageBoxEx.Show("是否修改选中记录？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, false);
                if (clickResult == DialogResult.No)
                {
                    return;
                }
            }
            // A connector result among the checked types needs a connector style from the dialog;
            // closing the dialog without a choice cancels the modify.
            if (intersectTypes.Contains(modifyList[1]))
            {
                ConnectorTypes connecter = new ConnectorTypes();
                connecter.ShowDialog();
                if (connecter.isClose)
                {
                    join = connecter.join;
                }
                else
                {
                    return;
                }
            }
            // true means that the document text is changed before the marks are removed.
            ModifyOrClear(true);
        }

        private void GetTypes(string inspectType, ref string typeStr, ref Types type)
        {
            if (!intersectTypes.Contains(inspectType))
            {
                typeStr = string.Empty;
                type = Types.Default;
            }
            // The Types value follows the position in modifyList: 0 Thousands, 1 ConnectingSymbol,
            // 3 NonEliminationSpacing, 4 OrdinalContentAllOne; every other type, index 2 included,
            // becomes IllegalCharacter, and typeStr always ends as inspectType.
            if (inspectType.Equals(modifyList[0]))
            {
                type = Types.Thousands;
            }
            else if (inspectType.Equals(modifyList[1]))
            {
                type = Types.ConnectingSymbol;
            }
            else if (inspectType.Equals(modifyList[3]))
            {
                type = Types.NonEliminationSpacing;
            }
            else if (inspectType.Equals(modifyList[4]))
            {
                type = Types.OrdinalContentAllOne;
            }
            else
            {
                type = Types.IllegalCharacter;
            }

            typeStr = inspectType;
        }

        /// <summary>
        /// 生成XPath字符串字面量，内容中含引号时用concat拼接
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            // A null value becomes the empty literal, so the XPath stays well formed.
            if (value == null)
            {
                return "''";
            }
            // Values without an apostrophe go in single quotes, and values with an apostrophe but
            // no double quote go in double quotes.
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            // Values with both quote kinds are split at each apostrophe; a'b"c becomes
            // concat('a',"'",'b"c'), which XPath evaluates back to the original text.
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// status true edits the text and then removes the marks (modify); false only removes the
        /// marks and their XML nodes (clear).
        /// </summary>
        private void ModifyOrClear(bool status)
        {
            WordState wordState = null;
            try
            {
                int modifyCount = 0;
                // btnReset is enabled only while TypeSelect or the header checkbox has found
                // checked rows, so this guard stands for "something is checked".
                if (!btnReset.Enabled)
                {
                    MessageBoxEx.Show("请先选中需要清除的内容。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                    return;
                }
                dgvSymbol.ReadOnly = false;
                // SaveInitState/FinalState here pair with InitState near the end of the try block.
                // After an exception, the catch below restores it instead.
                wordState = new WordState(_pluginApplication.CesApplication.Application);
                wordState.SaveInitState();
                wordState.FinalState();

                System.Xml.XmlDocument modifydoc = new System.Xml.XmlDocument();
                // Modifications are written into a copy of the package XML, and that copy is saved
                // back as a whole after the loop.
                modifydoc.LoadXml(charsPane.GetPackInfoPart(_document));
                System.Xml.XmlNamespaceManager modifyns = new System.Xml.XmlNamespaceManager(modifydoc.NameTable);
                modifyns.AddNamespace("d", _nameSpace);

                //一键修改后同步xml
                var modifyreviewRootNode = modifydoc.SelectSingleNode(string.Format("//d:{0}", "ReviewRoot"), modifyns);


                int anchorNum = 0;
                object starts = 0;
                object ends = 0;
                // starts, ends and nextRngTemp follow the last range touched; after the loop,
                // SelectAlterRange uses them to place the selection there.
                var nextRngTemp = _document.Range(ref starts, ref ends);
                int non_modifiable_content_num = 0;//无效内容（布尔值为false的）个数，也就是被忽略的修改替换；
                string modifyStr = string.Empty;
                Types modifyType = Types.Default;


                // Handled rows are deleted from the bound view during the loop, and rowIndex is
                // stepped back each time so the row that moves up is not skipped.
                for (int rowIndex = 0; rowIndex < dgvSymbol.RowCount; rowIndex++)
                {
                    // EditedFormattedValue includes a checkbox edit that has not been committed
                    // yet.
                    var ischeck = dgvSymbol.Rows[rowIndex].Cells[0].EditedFormattedValue.ToString();
                    if (string.Equals(ischeck, "true", StringComparison.CurrentCultureIgnoreCase))
                    {
                        var rowHandled = true;
                        anchorNum = dgvSymbol.Rows[rowIndex].Index;
                        var ContentId = dgvSymbol.Rows[rowIndex].Cells["ContentId"].Value.ToString();
                        // The footnote/endnote marker only appears in the grid, so it is removed
                        // before the text is compared with the document or the XML.
                        var Content = dgvSymbol.Rows[rowIndex].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                        var lookup = dgvSymbol.Rows[rowIndex].Cells["Lookup"].Value.ToString();
                        var inspectType = dgvSymbol.Rows[rowIndex].Cells["InspectType"].Value.ToString();
                        // A type shown with a suffix in parentheses is cut back to its base name;
                        // "A(x)" becomes "A", which is the form used in modifyList and in the XML.
                        if (inspectType.Contains('('))
                        {
                            inspectType = inspectType.Substring(0, inspectType.IndexOf('('));
                        }

                        if (contentControlDict.ContainsKey(ContentId))
                        {
                            // Rows whose ContentId has no live control skip all edits, but they
                            // still reach the row removal below.
                            nextRngTemp = contentControlDict[ContentId].Range;

                            this.GetTypes(inspectType, ref modifyStr, ref modifyType);//获取修改或忽略的类型
                            if (string.IsNullOrEmpty(modifyStr) && modifyType.Equals(Types.Default))
                            {
                                continue;
                            }
                            // When clearing, modifyStr is the row's own type, so the title
                            // handling below removes exactly that type from the control.
                            if(!status)//忽略修正，则直接确定为true
                            {
                                modifyStr=inspectType;
                            }

                            starts = nextRngTemp.Start;
                            if (status)
                            {
                                // Finds the row's content inside the control's range and returns
                                // the range to edit.
                                nextRngTemp = Common.BaseClass.ChageRange(_document, nextRngTemp, Content, true);
                  
                                // A null range means the content could not be matched in the
                                // document. The row is counted for the summary message and stays
                                // in the grid, because rowHandled is false.
                                if (nextRngTemp == null)
                                {
                                    ends = starts;
                                    rowHandled = false;
                                    non_modifiable_content_num++;
                                    continue;
                                }
                                Types modifytyp = modifyType;

                                // Each branch edits the range in place and sets ends to the end of
                                // the changed text, so SelectAlterRange can cover the result.
                                switch (modifytyp)
                                {
                                    case Types.Thousands:
                                        {
                                            // Rows whose category is inspectTypes[2] keep their
                                            // text; only the position is recorded.
                                            if (!string.Equals(dgvSymbol.Rows[rowIndex].Cells["InspectCategory"].Value.ToString(), inspectTypes[2]))
                                            {
                                                nextRngTemp.Text = charsPane.ProcessSpace(nextRngTemp.Text);
                                                // Footnote and endnote text uses a separate
                                                // thousands-separator routine from body text.
                                                if (nextRngTemp.StoryType == WdStoryType.wdFootnotesStory || nextRngTemp.StoryType == WdStoryType.wdEndnotesStory)
                                                {
                                                    FindReplaceGather.SetThousandth(ref nextRngTemp, 3); //脚注尾注
                                                }
                                                else
                                                {
                                                    FindReplaceGather.SetThousandth(ref nextRngTemp, true, 0, 4);
                                                }
                                            }
                                            ends = nextRngTemp.End;
                                            break;
                                        }
                                    case Types.ConnectingSymbol:
                                        {

                                            // Rewrites the connector in the range in the style
                                            // chosen in the ConnectorTypes dialog.
                                            charsPane.SetConnectives(ref nextRngTemp, join);

                                            ends = nextRngTemp.End;
                                            break;
                                        }
                                    case Types.IllegalCharacter:
                                        {
                                            var oldContent = nextRngTemp.Text;
                                            // An empty suggestion leaves the text unchanged while
                                            // the row is still counted and removed.
                                            nextRngTemp.Text = string.IsNullOrEmpty(lookup) ? oldContent : lookup;
                                            // The end is computed from the new text length,
                                            // because assigning Text can change the length of the
                                            // range.
                                            ends = nextRngTemp.Start + nextRngTemp.Text.Length;
                                            break;
                                        }
                                    case Types.NonEliminationSpacing:
                                        {
                                            // Converts full-width characters in the range to half
                                            // width.
                                            nextRngTemp.Text = FullhalfanglesManager.Instance.fullangleStringToHalfangleString(nextRngTemp.Text);
                                            ends = nextRngTemp.Start + nextRngTemp.Text.Length;
                                            starts = nextRngTemp.Start;
                            
                                            break;
                                        }
                                    case Types.OrdinalContentAllOne:
                                        {
                                            // Notes and body text use different spacing routines.
                                            if (nextRngTemp.StoryType == WdStoryType.wdFootnotesStory || nextRngTemp.StoryType == WdStoryType.wdEndnotesStory)
                                                FindReplaceGather.InsertText4_1Space(ref nextRngTemp);
                                            else
                                                FindReplaceGather.InsertRang4_1Space(ref nextRngTemp);

                                            ends = nextRngTemp.End;

                                            break;
                                        }
                                }

                               
                                // Matches Review nodes with this id whose content contains the old
                                // text, and rewrites that part; for example, content "a 1000 b"
                                // with the old text "1000" and the new text "1,000" becomes "a
                                // 1,000 b".
                                var modifyreviewNodeList = modifyreviewRootNode.SelectNodes(string.Format("./d:{0}[@{1}={2} and contains(@{3},{4})]", nameof(Review), "id", ContentId, "content", ToXPathLiteral(Content)), modifyns);
                                for (int i = 0; i < modifyreviewNodeList.Count; i++)
                                {
                                    var contentstr = modifyreviewNodeList[i].Attributes["content"].Value;
                                    contentstr = contentstr.Replace(Content, nextRngTemp.Text);
                                    modifyreviewNodeList[i].Attributes["content"].Value = contentstr;
                                }


                                // Then the node whose content now equals the new text, and whose
                                // id and type match, is removed.
                                var modifyreviewNode = modifyreviewRootNode.SelectSingleNode(string.Format("./d:{0}[@{1}={2} and @{3}={4} and @{5}={6}]", nameof(Review), "id", ContentId, "content", ToXPathLiteral(nextRngTemp.Text), "inspectType", ToXPathLiteral(inspectType)), modifyns);
                                if (modifyreviewNode != null)
                                {
                                    modifyreviewRootNode.RemoveChild(modifyreviewNode);//保存时会直接保存选中单词后面一个相同的单词错误，需要把这个修改替换后对应节点删除
                                }

                                // Only the modify path counts toward the logged total.
                                modifyCount++;
                            }
                            else
                            {
                                ends = nextRngTemp.End;
                                // Clearing removes the Review node that has the old content, the
                                // same id and the same type, without touching the document text.
                                var modifyreviewNode = modifyreviewRootNode.SelectSingleNode(string.Format("./d:{0}[@{1}={2} and @{3}={4} and @{5}={6}]", nameof(Review), "id", ContentId, "content", ToXPathLiteral(Content), "inspectType", ToXPathLiteral(inspectType)), modifyns);
                                if (modifyreviewNode != null)
                                {
                                    modifyreviewRootNode.RemoveChild(modifyreviewNode);
                                }
                            }
                        }


                        //当类别都已经修改完，则将对应某类别的数量减去，表格的ui也相应同步删除
                        if (rowHandled)
                        {
                            // Finds the table rows of the same control and type; a count of one
                            // means that this row is the last one of its kind on the control.
                            var contentIdfileter = string.Format("ContentId='{0}' and InspectType LIKE '{1}%'", ContentId, inspectType);
                            DataRow[] datarows = dtMode.Select(contentIdfileter);



                            // The control's Title lists its result types separated by commas.
                            List<string> contentArr = contentControlDict[ContentId].Title.Split(',').ToList();
                            // When this row is the control's only type and its last row, the
                            // highlight and the colour are reset and the control is deleted with
                            // false as the argument.
                            if (contentArr.Count == 1 && contentArr[0] == modifyStr && datarows.Count() == 1)
                            {
                                nextRngTemp.HighlightColorIndex = Word.WdColorIndex.wdNoHighlight;
                                nextRngTemp.Font.ColorIndex = Word.WdColorIndex.wdAuto;
                                contentControlDict[ContentId].Delete(false);
                            }
                            else if (datarows.Count() == 1)
                            {

                                // Otherwise this type is taken out of the comma list: "A,B" loses
                                // "A," when A comes first and ",B" when B does not, leaving "B" or
                                // "A".
                                if (contentControlDict[ContentId].Title.IndexOf(modifyStr) == 0)
                                {
                                    contentControlDict[ContentId].Title = contentControlDict[ContentId].Title.Replace(modifyStr + ',', "");
                                }
                                else
                                {
                                    contentControlDict[ContentId].Title = contentControlDict[ContentId].Title.Replace(',' + modifyStr, "");
                                }
                            }
                            ((DataRowView)dgvSymbol.Rows[anchorNum].DataBoundItem).Delete();
                            rowIndex--;
                        }
                    }
                }
                // The selection is placed on the last range touched in the loop.
                charsPane.SelectAlterRange(starts, ends, nextRngTemp);
                // The edited XML copy replaces the stored review tree, so a reload will not bring
                // the handled results back.
                Utility.SaveReviewTreeToDocx(_document, modifyreviewRootNode.OwnerDocument.OuterXml, _nameSpace);
                Common.BaseClass.GetPositionForShowing(_pluginApplication.CesApplication.Application.ActiveDocument, _document.Application.Selection);

                btnModify.Enabled = false;
                btnReset.Enabled = false;
                btnLocalIgnore.Enabled = false;
                dgvSymbol.ReadOnly = true;
                dgvSymbol.ClearSelection();
                // Word's saved state is restored only after all edits and the save are done.
                wordState.InitState();
                ShowResultMessage(typeClass.Count.ToString(), false, 0);
                Logger.LogAppInfo("修改了" + modifyCount + "项");
                // Counts the rows that ChageRange could not match; their marks and rows are left
                // in place.
                if (non_modifiable_content_num > 0)
                {
                    MessageBoxEx.Show($"{non_modifiable_content_num}处未匹配到待修改的内容，请手动修改或重新打开勘误表再操作。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                }
            }
            catch (Exception ex)
            {
                dgvSymbol.ReadOnly = true;
                if (wordState != null)
                {
                    wordState.InitState();
                }
                // An error message containing the text for "has been deleted" tells the user that
                // the review marks are gone; any other error is only logged.
                if (ex.Message.Contains("已被删除"))
                {
                    MessageBoxEx.Show($"审校标记已删除，可重新打开勘误表。");
                    return;
                }
                Logger.LogException(ex);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Clearing removes the marks and their review entries but leaves the document text as
            // it is.
            this.ModifyOrClear(false);
        }

        private void dgvSymbol_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A header click has a negative row index and is ignored here.
                if (e.RowIndex < 0)
                {
                    return;
                }
                // The handler acts on the grid's current row rather than on e.RowIndex.
                int anchorSelected = dgvSymbol.CurrentRow.Index;
                dgvSymbol.Rows[anchorSelected].Selected = true;
                // With a modifier held, DataGridViewMultSelected sets the range or multiple
                // selection.
                if (MouseAndKeyEvent.Down())
                {
                    DataGridViewMultSelected tmp = new DataGridViewMultSelected(dgvSymbol);
                    tmp.SelectMultRows();
                }
                else
                {
                    // A click in the checkbox column toggles that one row; a click elsewhere
                    // unchecks every row and checks only the clicked one, so the header's
                    // all-checked flag is cleared.
                    if (e.ColumnIndex == 0)
                    {
                        if (Convert.ToBoolean(dgvSymbol.Rows[anchorSelected].Cells[0].Value))
                        {
                            dgvSymbol.Rows[anchorSelected].Cells[0].Value = false;
                        }
                        else
                        {
                            dgvSymbol.Rows[anchorSelected].Cells[0].Value = true;
                        }
                    }
                    else
                    {
                        for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
                        {
                            dgvSymbol.Rows[i].Cells[0].Value = false;
                        }
                        dgvSymbol.Rows[anchorSelected].Cells[0].Value = true;
                        cbHeader._checked = false;
                    }
                }
                string sele = "";
                // Recomputes the button states from the checked rows; the count then sets the
                // header checkbox below.
                int selectCount = TypeSelect(ref sele);
                var result = typeClass.All(t => StringDefinition.formatSubject.Any(f => f == t));
                if (result)
                {
                    ShowResultMessage(dgvSymbol.Rows[anchorSelected].Cells["Rule"].Value.ToString(), true, 0);
                }
                else
                {
                    ShowResultMessage(typeClass.Count.ToString(), false, 0);
                }

                // The header shows checked only when every visible row is checked.
                if (selectCount == dgvSymbol.Rows.Count)
                {
                    cbHeader._checked = true;
                }
                else
                {
                    cbHeader._checked = false;
                }
                charsPane.ActiveContent(dgvSymbol, contentControlDict, anchorSelected);
                // Column 0 with row −1 is the header cell, so the header checkbox is repainted to
                // show _checked.
                dgvSymbol.InvalidateCell(0, -1);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void dgvSymbol_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Id is rewritten when it differs from the row number, so after rows are removed the
            // visible numbers stay 1..n; an unchanged value is not set again, which would repaint endlessly.
            if (!Equals(dgvSymbol.Rows[e.RowIndex].Cells["Id"].Value, e.RowIndex + 1))
                dgvSymbol.Rows[e.RowIndex].Cells["Id"].Value = (e.RowIndex + 1);
        }

        /// <summary>
        /// 将被选中的行对应类型保存
        /// </summary>
        /// <returns>返回被选中的行数</returns>
        private int TypeSelect(ref string non_modifiable_content)
        {
            try
            {
                int count = 0;
                // The condition groups as (not WPS and nothing selected) or no current cell, so
                // under WPS an empty selection alone does not stop the scan.
                if (!WordProccess.IsWPSApplication(_pluginApplication.CesApplication.Application) && dgvSymbol.SelectedRows.Count == 0 || dgvSymbol.CurrentCell == null)
                {
                    this.btnModify.Enabled = false;
                    this.btnReset.Enabled = false;
                    this.btnLocalIgnore.Enabled = false;
                    return 0;
                }
                HashSet<string> row = new HashSet<string>();
                for (int i = 0, length = dgvSymbol.RowCount; i < length; i++)
                {
                    // A row counts when its checkbox value converts to true; an empty cell counts
                    // as unchecked.
                    if (Convert.ToBoolean((dgvSymbol.Rows[i].Cells[0].Value)))
                    {
                        row.Add(dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString());
                        count++;

                        // The shown row number is taken from the Id cell, with i + 1 as the
                        // fallback when that cell is empty.
                        var idIndex = (i + 1).ToString();
                        var idTemp = dgvSymbol.Rows[i].Cells["Id"].Value;
                        if (idTemp != null)
                        {
                            idIndex = dgvSymbol.Rows[i].Cells["Id"].Value.ToString();
                        }
                        // Each checked row that cannot be modified is appended as "【第n条】content"
                        // plus a newline; callers pass in an empty string and test it afterwards.
                        if (!(Convert.ToBoolean(dgvSymbol.Rows[i].Cells["Revisability"].Value)))
                        {
                            non_modifiable_content += string.Format("【第{0}条】{1}\n", idIndex, dgvSymbol.Rows[i].Cells["Content"].Value);
                        }
                    }
                }
                if (row.Count == 0 || count == 0)
                {
                    this.btnModify.Enabled = false;
                    this.btnReset.Enabled = false;
                    this.btnLocalIgnore.Enabled = false;

                    return 0;
                }

                // Modify is offered only when at least one checked type supports automatic
                // modification; clear and ignore work for every type.
                intersectTypes = modifyList.Intersect(row).ToList<string>();
                if (intersectTypes.Count != 0)
                {
                    this.btnModify.Enabled = true;
                }
                else
                {
                    this.btnModify.Enabled = false;
                }
                this.btnReset.Enabled = true;
                this.btnLocalIgnore.Enabled = true;
                return count;
            }
            catch (Exception ex)
            {
                this.btnModify.Enabled = false;
                this.btnReset.Enabled = false;
                this.btnLocalIgnore.Enabled = false;
                Logger.LogException(ex);
                return 0;
            }
        }

        /// <summary>
        /// 保存调整的列宽
        /// </summary>
        private void SaveAdaptationColumnWidth()
        {
            // Nothing is saved before InitCtrl or while no pane is open.
            if (null == _pluginApplication)
            {
                return;
            }
            var paneOpened = _pluginApplication.CesApplication.PaneOpened();
            if (null == paneOpened || null == this.dgvSymbol)
            {
                return;
            }
            var DockPosition = paneOpened.DockPosition.ToString();
            var Width = paneOpened.Width.ToString();
            var Height = paneOpened.Height.ToString();
            // Produces a single setting like
            // "DockPosition:<pos>;Width:300;Height:700;InspectType:120;Content:90;Lookup:<w>;Context:<w>",
            // stored under the key _type + "Pane".
            string columnWidth = $"DockPosition:{DockPosition};Width:{Width};Height:{Height};InspectType:{this.dgvSymbol.Columns["InspectType"].Width};Content:{this.dgvSymbol.Columns["Content"].Width};Lookup:{this.dgvSymbol.Columns["Lookup"].Width};Context:{this.dgvSymbol.Columns["Context"].Width}";


            FileSetting.SetSystemSetting(_type + "Pane", columnWidth);
        }

        /// <summary>
        /// 界面打开自适应宽带
        /// </summary>
        private void AdaptationColumnWidth()
        {
            int columnWidth = 0;

            string columnstring = "InspectType";
            // Reads each stored width back for this button's pane; a missing or non-numeric value
            // leaves the width set in InitializeComponent.
            string columnWidth1 = ReviewCommonLogic.GetPaneWidthValue(_type, columnstring, true);
            if (int.TryParse(columnWidth1, out columnWidth))
            {
                this.dgvSymbol.Columns[columnstring].Width = columnWidth;
            }
            columnstring = "Content";
            string columnWidth2 = ReviewCommonLogic.GetPaneWidthValue(_type, columnstring, true);
            if (int.TryParse(columnWidth2, out columnWidth))
            {
                this.dgvSymbol.Columns[columnstring].Width = columnWidth;
            }
            columnstring = "Lookup";
            string columnWidth3 = ReviewCommonLogic.GetPaneWidthValue(_type, columnstring, true);
            if (int.TryParse(columnWidth3, out columnWidth))
            {
                this.dgvSymbol.Columns[columnstring].Width = columnWidth;
            }
            columnstring = "Context";
            string columnWidth4 = ReviewCommonLogic.GetPaneWidthValue(_type, columnstring, true);
            if (int.TryParse(columnWidth4, out columnWidth))
            {
                this.dgvSymbol.Columns[columnstring].Width = columnWidth;
            }
        }

        private void WordDicPanel_Load(object sender, EventArgs e)
        {
            int columnIndex = 0;
            this._scaleY = FormHandle.ScaleY(this);
            // The header height is scaled once per Load; at a scale of 1.25 the height of 30
            // becomes 37.
            this.dgvSymbol.ColumnHeadersHeight = (int)(this.dgvSymbol.ColumnHeadersHeight * this._scaleY);

            //向表格中添加一个CheckBox类型的列,实现批量修改的功能。
            DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            //实例化出一个自定义的CheckBox表头单元格
            cbHeader = new DatagridViewCheckBoxHeaderCell();
            // The inserted checkbox column takes index 0, so Cells[0] is the checkbox everywhere
            // in this class, and every other column's index moves up by one.
            dataGridViewCheckBoxColumn.HeaderCell = cbHeader;
            dataGridViewCheckBoxColumn.Width = 30;
            dataGridViewCheckBoxColumn.MinimumWidth = 30;
            dataGridViewCheckBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            float windowDefault = PaneCommon.GetScaling();
            // Scaling values up to 120 keep the standard checkbox look, and larger ones switch to
            // flat.
            if (windowDefault <= 120f)
            {
                dataGridViewCheckBoxColumn.FlatStyle = FlatStyle.Standard;
            }
            else
            {
                dataGridViewCheckBoxColumn.FlatStyle = FlatStyle.Flat;
            }
            //表头状态发生变化以后触发自定义的CheckBox表头单元格中的OnCheckBoxClicked函数.
            cbHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
            //把新添加的列加入表格中.
            dgvSymbol.Columns.Insert(columnIndex, (DataGridViewColumn)dataGridViewCheckBoxColumn);

            // Widths are restored before the width-changed handler is attached, so restoring them
            // does not save them again.
            AdaptationColumnWidth();
            // Only columns defined in InitializeComponent are bound, through their
            // DataPropertyName; no extra columns are generated.
            dgvSymbol.AutoGenerateColumns = false;
            this.dgvSymbol.ClearSelection();
            dgvSymbol.ColumnWidthChanged += dgvSymbol_ColumnWidthChanged;
        }

        /// <summary>
        /// 表格表头复选框全选事件
        /// </summary>  
        void cbHeader_OnCheckBoxClicked(bool state)
        {
            // With no rows, both header states just disable the action buttons.
            if (dgvSymbol.Rows.Count == 0)
            {
                this.btnModify.Enabled = false;
                this.btnReset.Enabled = false;
                this.btnLocalIgnore.Enabled = false;
                return;
            }
            if (state)//是否选中
            {
                HashSet<string> row = new HashSet<string>();

                if (dgvSymbol.Rows.Count == 0)
                {
                    this.btnModify.Enabled = false;
                    this.btnReset.Enabled = false;
                    this.btnLocalIgnore.Enabled = false;
                    return;
                }
                for (int i = 0; i < dgvSymbol.Rows.Count; i++)
                {
                    dgvSymbol.Rows[0].Selected = true;
                    // Collects each row's type so the modify button follows the same rule as
                    // TypeSelect.
                    row.Add(dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString());
                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvSymbol.Rows[i].Cells[0];
                    if (!Convert.ToBoolean(chk.Value))//对未check的操作
                    {
                        chk.Value = true;
                    }
                }

                intersectTypes = modifyList.Intersect(row).ToList<string>();
                if (intersectTypes.Count != 0)
                {
                    this.btnModify.Enabled = true;
                }
                else
                {
                    this.btnModify.Enabled = false;
                }
                this.btnReset.Enabled = true;
                this.btnLocalIgnore.Enabled = true;
            }
            else//如果当前是选中状态，则将所有行Check设置为false
            {
                // Unchecking sets every row's checkbox to false and disables all three buttons.
                dgvSymbol.Rows.OfType<DataGridViewRow>().ToList().ForEach(t => t.Cells[0].Value = state);
                this.btnModify.Enabled = false;
                this.btnReset.Enabled = false;
                this.btnLocalIgnore.Enabled = false;
            }
            // Commits the checkbox values so EditedFormattedValue and Value agree afterwards.
            this.dgvSymbol.EndEdit();
        }

        private void Time_Tick(object sender, System.EventArgs e)
        {
            timer.Enabled = false;
            timer.Dispose();
            timer = null;
            // The reload runs with the load limit off, rebuilding the dictionaries, the table and
            // the view, and then redoes the layout.
            var restulColls = charsPane.GetContentDict(reviewType, ref contentControlDict, ref noteContentControlDict, displayLimit, false);
            typeClass = new HashSet<string>(restulColls);
            var noteCnt = noteContentControlDict.OrderBy(n => n.Value.Range.Start).ToList();
            foreach (var cnt in noteCnt)
            {
                contentControlDict.Add(cnt.Key, cnt.Value);
            }
            dtMode = charsPane.GetMode(root, contentControlDict, noteContentControlDict, displayLimit, false);
            PanelRefresh(typeClass);
            loadLimit = false;
            ShowResultMessage(typeClass.Count.ToString(), false, 0);
            WordDicPanel_SizeChanged(null, null);
        }
        private void Ignore(string mode)
        {
            try
            {
                // The ignore work runs on a BackgroundWorker, while a ProcessForm shows its
                // progress modally.
                System.ComponentModel.BackgroundWorker worker2 = new System.ComponentModel.BackgroundWorker();
                worker2.WorkerReportsProgress = true;
                worker2.WorkerSupportsCancellation = true;
                worker2.DoWork += backgroundWorker1_DoWork;
                worker2.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
                ProcessForm process = new ProcessForm(worker2);

                process.SetButtonVisible(false);
                process.Text = "执行中......";
                process.FormTitle = "执行中......";
                // The mode string reaches DoWork as e.Argument.
                worker2.RunWorkerAsync(mode);
                process.ShowDialog();
                process.Close();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            try
            {
                // After the worker, each row whose content is in ignoreTitle is removed from the
                // grid, and i is stepped back after each delete.
                for (int i = 0; i < dgvSymbol.Rows.Count; i++)
                {
                    var content = dgvSymbol.Rows[i].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                    if (ignoreTitle.Contains(content))
                    {
                        ((DataRowView)dgvSymbol.Rows[i].DataBoundItem).Delete();
                        i--;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                dgvSymbol.ClearSelection();
                dgvSymbol.Refresh();
            }
        }

        private void btnLocalIgnore_Click(object sender, EventArgs e)
        {
            // The start and end of the ignore are logged around the call, which blocks until the
            // progress dialog returns.
            Logger.LogAppInfo(string.Format("start ignore time: {0}", DateTime.Now));
            Ignore("localIgnore");
            Logger.LogAppInfo(string.Format("end ignore time: {0}", DateTime.Now));
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            string mode = e.Argument as string;
            // Document protection is lifted for the edits and put back in the finally block below.
            WordProtect wordProtect = new WordProtect(_document);
            wordProtect.UnProtect();

            WordState wordState = new WordState(_document.Application);
            wordState.SaveInitState();
            wordState.FinalState();

            // The review tree is searched to choose a deletion method for each checked result.
            var ignoreRootNode = Utility.LoadReviewCustomTree(_document, false);
            string pre = "a";
            System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(ignoreRootNode.OwnerDocument.NameTable);
            ns.AddNamespace(pre, _nameSpace);


            int pValue = 0;
            int progressValue = 0;
            // Reports progress only when the value has risen by at least 1 since the last report,
            // so repeated values are not sent.
            Action progress = () =>
            {
                if (worker != null)
                {
                    if (pValue >= progressValue + 1)
                    {
                        progressValue = pValue;
                        worker.ReportProgress(pValue);
                    }
                }
            };

            pValue = 15;
            progress ();


            List<DataGridViewRow> checkRows = new List<DataGridViewRow>();
            // Checked rows are collected first, so later changes to the grid cannot affect the
            // loop.
            for (int rowIndex = 0; rowIndex < dgvSymbol.RowCount; rowIndex++)
            {
                var ischeck = dgvSymbol.Rows[rowIndex].Cells[0].EditedFormattedValue.ToString();
                if (string.Equals(ischeck, "true", StringComparison.CurrentCultureIgnoreCase))
                {
                    checkRows.Add(dgvSymbol.Rows[rowIndex]);
                }
            }
            try
            {

                pValue = 30;
                progress ();


                HashSet<string> contentSet = new HashSet<string>();
                for (int index = 0, n = checkRows.Count; index < n; index++)
                {
                    var inspectType = checkRows[index].Cells["InspectType"].Value.ToString();
                    // A suffix in parentheses is cut off the type, as in ModifyOrClear.
                    if (inspectType.Contains('('))
                    {
                        inspectType = inspectType.Substring(0, inspectType.IndexOf('('));
                    }
                    var content = checkRows[index].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                    contentSet.Add(content);

                    // Records that this type and content are ignored; every Review node with this
                    // type and content is then removed, not just the checked row.
                    IgnoreClass.SetReviewIgnoreAllType(inspectType, content);
                    var xpath = string.Format(".//{0}:{1}[@{2}={3} and @{4}={5}]", pre, nameof(Review), "inspectType", ToXPathLiteral(inspectType), "content", ToXPathLiteral(content));

                    try
                    {
                        var searchlst = ignoreRootNode.SelectNodes(xpath, ns);
                        // More than 300 matching nodes are deleted through the XML; fewer are
                        // deleted one by one through the Word object model, which is also used if
                        // the query fails.
                        if (searchlst.Count > 300)
                        {
                            Utility.DeleteControlByXml(inspectType, content, _document, worker, _nameSpace);
                        }
                        else
                        {
                            Utility.DeleteControlByVSTO(inspectType, content, _document, worker, _nameSpace);
                        }
                    }
                    catch
                    {
                        Utility.DeleteControlByVSTO(inspectType, content, _document, worker, _nameSpace);
                    }

                    // Progress runs from 30 to 100 in steps of whole results; with 4 rows it
                    // reports 47, 65, 82 and 100.
                    pValue = ((index + 1) * 70 / (checkRows.Count)) + 30;
                    progress ();
                }
                // ignoreTitle is replaced with this run's contents, which Ignore then uses to
                // remove rows.
                ignoreTitle = contentSet;

                pValue = 100;
                progress ();
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and logged; the finally block still restores the
                // state and the protection.
                MessageBoxEx.Show(this, "忽略处理失败，重新打开界面进行处理。", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.LogException(ex);
            }
            finally
            {
                // Protection is applied to the currently active document, which is then protected
                // again after the state is restored.
                wordProtect.SetDocument(_pluginApplication.CesApplication.Application.ActiveDocument);
                wordState.InitState();
                wordProtect.Protect();
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // e.Error is set when DoWork throws outside its own try block, for example while
            // lifting the protection.
            if (e.Error != null)
            {
                MessageBoxEx.Show(e.Error.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
            }
        }
        private void ShowDifferentType(string selectStr)
        {
            try
            {
                // SelectionChanged is detached so rebinding the grid does not move the Word
                // selection.
                this.dgvSymbol.SelectionChanged -= this.dgvSymbol_SelectionChanged;

                bool initFlag = true;
                string str = string.Empty;
                foreach (string type in typeClass)
                {
                    if (initFlag)
                    {
                        // Unlike PanelRefresh, types match exactly here; {A, B} gives
                        // "(InspectType = 'A' or InspectType = 'B')".
                        str = string.Format("InspectType = '{0}'", type);
                    }
                    else
                    {
                        string str2 = string.Format(" or InspectType = '{0}'", type);
                        str += str2;
                    }
                    initFlag = false;
                }
                str = string.Format("({0})", str);
                // The caller's prefix goes first; Suspicious passes "InspectCategory not in ('…')
                // and ", All passes an empty prefix.
                selectStr += str;
                var view = dtMode.DefaultView;
                view.RowFilter = selectStr;
                dgvSymbol.DataSource = view;
                this.dgvSymbol.ClearSelection();
                // A new filter unchecks the header and disables the actions until rows are checked
                // again.
                this.cbHeader._checked = false;
                ShowResultMessage(typeClass.Count.ToString(), false, 0);
                this.btnModify.Enabled = false;
                this.btnReset.Enabled = false;
                this.btnLocalIgnore.Enabled = false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 复写Dispose,释放组件
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                // Disposes the container that owns the context menu created in
                // InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Suspicious_Click(object sender, EventArgs e)
        {
            // The item toggles, but the filter is applied only when it becomes checked; unchecking
            // it leaves the current filter.
            if (Suspicious.Checked == false)
            {
                Suspicious.Checked = true;
            }
            else
            {
                Suspicious.Checked = false;
            }
            if (Suspicious.Checked)
            {
                this.All.Checked = false;
                // Hides rows whose category is inspectTypes[2] and keeps the other known types.
                var str = string.Format("InspectCategory not in ('{0}') and", inspectTypes[2]);
                ShowDifferentType(str);
            }
        }

        private void All_Click(object sender, EventArgs e)
        {
            if (this.All.Checked == false)
            {
                this.All.Checked = true;
            }
            else
            {
                this.All.Checked = false;
            }
            // Turning it on shows every known type and unchecks the suspicious option.
            if (this.All.Checked)
            {
                Suspicious.Checked = false;
                ShowDifferentType(string.Empty);
            }
        }

        private void typeMenu_Opened(object sender, EventArgs e)
        {
            // Each time the menu opens, the batch item is enabled again; hovering over it decides
            // whether it is usable.
            this.CheckSameData.Enabled = true;
            this.CheckSameData.AutoToolTip = false;
            this.CheckSameData.ToolTipText = string.Empty;
        }

        private void CheckSameData_MouseEnter(object sender, EventArgs e)
        {
            string inspectTypeString = string.Empty;
            string contentString = string.Empty;
            string lookUpString = string.Empty;
            for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
            {
                if (Convert.ToBoolean(dgvSymbol.Rows[i].Cells[0].Value))
                {
                    var inspectType = dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString();
                    var Content = dgvSymbol.Rows[i].Cells["Content"].Value.ToString();
                    var lookup = dgvSymbol.Rows[i].Cells["Lookup"].Value.ToString();

                    // The first checked row gives the reference values; any later checked row that
                    // differs in type, content or suggestion disables the item.
                    if (String.IsNullOrEmpty(inspectTypeString) && String.IsNullOrEmpty(contentString) && String.IsNullOrEmpty(lookUpString))
                    {
                        inspectTypeString = inspectType;
                        contentString = Content;
                        lookUpString = lookup;
                    }
                    else
                    {
                        if (!inspectTypeString.Equals(inspectType) || !contentString.Equals(Content) || !lookUpString.Equals(lookup))
                        {
                            this.CheckSameData.Enabled = false;
                            this.CheckSameData.AutoToolTip = true;
                            this.CheckSameData.ToolTipText = "已选结果不相同，无法批量选中。";
                            return;
                        }
                    }
                }
            }
        }

        private void CheckSameData_Click(object sender, EventArgs e)
        {
            // Takes the values of the first checked row as the pattern for the batch check.
            string inspectTypeString = string.Empty;
            string contentString = string.Empty;
            string lookUpString = string.Empty;
            for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
            {
                if (Convert.ToBoolean(dgvSymbol.Rows[i].Cells[0].Value))
                {
                    inspectTypeString = dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString();
                    contentString = dgvSymbol.Rows[i].Cells["Content"].Value.ToString();
                    lookUpString = dgvSymbol.Rows[i].Cells["Lookup"].Value.ToString();
                    break;
                }
            }
            int lastIndex = -1;
            // The scan runs from the bottom, so lastIndex ends on the topmost matching row, which
            // is then scrolled to and selected.
            for (int i = dgvSymbol.RowCount - 1; i >= 0; i--)
            {
                var inspectType = dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString();
                var Content = dgvSymbol.Rows[i].Cells["Content"].Value.ToString();
                var lookup = dgvSymbol.Rows[i].Cells["Lookup"].Value.ToString();

                if (inspectTypeString.Equals(inspectType) && contentString.Equals(Content) && lookUpString.Equals(lookup))
                {
                    dgvSymbol.Rows[i].Selected = false;
                    // Matching rows are checked but not selected; only the final row is selected
                    // and shown in Word.
                    dgvSymbol.Rows[i].Cells[0].Value = true;
                    lastIndex = i;
                }
            }
            if (-1 != lastIndex)
            {
                ReviewCommonLogic.SetFirstDisplayedScrollingRowIndex(dgvSymbol, lastIndex);
                dgvSymbol.Rows[lastIndex].Selected = true;
                charsPane.ActiveContent(dgvSymbol, contentControlDict, lastIndex);
            }
        }

        /// <summary>
        /// 导出结果报告
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The save dialog opens in the document's folder.
            string path = Path.GetDirectoryName(_document.FullName);
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = ".xlsx",
                Filter = "xlsx文件(*.xlsx)|*.xlsx",
                InitialDirectory = path
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                var filename = saveFileDialog.FileName;
                if (string.IsNullOrEmpty(filename))
                {
                    MessageBoxEx.Show("文件路径不能为空。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                    return;
                }
                try
                {
                    Logger.LogAppInfo("导出报告开始");
                    var wordSelection = _pluginApplication.CesApplication.Application.Selection.Range;
                    // An existing file is deleted before writing, so the workbook is created
                    // fresh.
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }

                    this.btnExport.Enabled = false;
                    var checkedrows = new List<DataGridViewRow>();
                    var checkedrang = new List<Range>();

                    // Fills the rows to export and their live Word ranges; the ranges drive the
                    // page and line lookup.
                    GetExportRow(checkedrows, checkedrang);



                    bool hasRealityPage = PaneCommon.HasRealityPage(_document);

                    //循环添加脚注和尾注的行数

                    var pageDict = new Dictionary<int, int>();
                    if (_pageRangedict.Count != 0)
                    {
                        _pageRangedict.Clear();
                    }
                    // PageRangeDict fills pageDict, which maps a range start to its line, and
                    // _pageRangedict; if it fails, the page dictionary is emptied and pages fall
                    // back to "第0页第0行".
                    if (!PaneCommon.PageRangeDict(_document, checkedrang, ref pageDict, ref _pageRangedict, ref btnExport, hasRealityPage))
                    {
                        Logger.LogAppInfo("生成页码字符范围字典失败");
                        _pageRangedict.Clear();
                    }

                    btnExport.Text = "   正在导出中...";
                    btnExport.Update();

                    // The same page dictionary gives the sequential page number and the printed
                    // page number for each position.
                    var startPage = _pageRangedict.ToDictionary(k => k.Key, v => v.Value.orderPage);
                    var  _realityPage = _pageRangedict.ToDictionary(k => k.Key, v => v.Value.realityPage);

                    string[] modifyOrSuspicious = new[] { "千分位检查", "连接符号检查" };

                    List<List<string>> resultlist = new List<List<string>>();
                    for (int i = 0, n = checkedrows.Count; i < n; i++)
                    {
                        DataGridViewRow row = checkedrows[i];
                        string category = row.Cells["InspectCategory"].Value.ToString();
                        string inspectType = row.Cells["InspectType"].Value.ToString();
                        // Thousands and connector rows in the "correct" category are left out of
                        // the report.
                        if ((inspectType == modifyOrSuspicious[0] || inspectType == modifyOrSuspicious[1]) && category.Contains(inspectTypes[2]))
                        {
                            continue;
                        }
                        string inspectTypeStr = row.Cells["InspectType"].Value.ToString();
                        string ContentStr = row.Cells["Content"].Value.ToString();
                        string lookupStr = row.Cells["Lookup"].Value.ToString();
                        string contentIdString = row.Cells["ContentId"].Value.ToString();
                        string startPageString = "第0页第0行";
                        string realityPageString = "第0页第0行";
                        if (contentControlDict.ContainsKey(contentIdString)
                            && null != contentControlDict[contentIdString]
                            && null != contentControlDict[contentIdString].Range)
                        {
                            if (0 != startPage.Count)
                            {
                                // The page comes from the control's start position; the line comes
                                // from pageDict when that position is a key there, otherwise it is
                                // 0.
                                startPageString = Convert.ToString(PaneCommon.GetContentPage(startPage, contentControlDict[contentIdString].Range.Start));
                            }
                            if (0 != _pageRangedict.Count)
                            {
                                if (hasRealityPage)
                                {
                                    realityPageString = Convert.ToString(PaneCommon.GetContentPage(_realityPage, contentControlDict[contentIdString].Range.Start));
                                }
                            }
                            var startLine = 0;
                            if (pageDict.ContainsKey(contentControlDict[contentIdString].Range.Start))
                            {
                                startLine = Convert.ToInt32(pageDict[contentControlDict[contentIdString].Range.Start]);
                            }
                            // For footnote and endnote results, Word's own page information for
                            // the range replaces the looked-up page.
                            if (ContentStr.Contains("【脚注/尾注】"))
                            {
                                startPageString = contentControlDict[contentIdString].Range.get_Information(WdInformation.wdActiveEndPageNumber).ToString();
                                if (hasRealityPage)
                                {
                                    realityPageString = contentControlDict[contentIdString].Range.get_Information(WdInformation.wdActiveEndAdjustedPageNumber).ToString();
                                }
                            }
                            startPageString = string.Format("第{0}页第{1}行", startPageString, startLine);
                            if (hasRealityPage)
                            {
                                realityPageString = string.Format("第{0}页第{1}行", realityPageString, startLine);
                            }
                        }
                        // Error rows get a red font tag and all other rows a blue one, around the
                        // result inside the context.
                        string noteMark = inspectTypes[0].Equals(category) ? "<font color = \"00FF0000\">" : "<font color = \"000066FF\">";
                        string noteMarkRight = "</font>";
                        int index = 0;
                        int.TryParse(row.Cells["ContentIndex"].Value.ToString(), out index);
                        string cntxt = row.Cells["Context"].Value.ToString();
                        string mkCnt = ContentStr.Replace("【脚注/尾注】", "");
                        // The closing tag is inserted first so the start index still holds;
                        // context "abcdef", index 2 and result "cd" give "ab<font…>cd</font>ef".
                        if (index + mkCnt.Length <= cntxt.Length)
                        {
                            index = cntxt.IndexOf(mkCnt, index);
                            cntxt = cntxt.Insert(index + mkCnt.Length, noteMarkRight).Insert(index, noteMark);
                        }

                        // The order of values matches the header row below; the real-page column
                        // is added only when the document has printed page numbers.
                        List<string> tableData = new List<string>() { inspectTypeStr, ContentStr, lookupStr, startPageString, cntxt };
                        if (hasRealityPage)
                        {
                            tableData = new List<string>() { inspectTypeStr, ContentStr, lookupStr, startPageString, realityPageString, cntxt };
                        }
                        resultlist.Add(tableData);
                    }
                    var errorType = new[] { "错误类别", "结果", "建议内容", "顺序页码", "详细信息" };
                    if (hasRealityPage)
                    {
                        errorType = new[] { "错误类别", "结果", "建议内容", "顺序页码", "实际页码", "详细信息" };
                    }
                    DataTable dtReport = new DataTable();
                    for (int i = 0; i < errorType.Count(); i++)
                    {
                        dtReport.Columns.Add(errorType[i]);
                    }
                    for (int i = 0, n = resultlist.Count; i < n; i++)
                    {
                        DataRow datarow = dtReport.NewRow();
                        for(int j=0;j< resultlist[i].Count;j++)
                        {
                            datarow[j] = resultlist[i][j];
                        }
                        dtReport.Rows.Add(datarow);
                    }


                    DataTable[] dataTable = new DataTable[] { dtReport };
                    string[] sheetNames = new string[] { paneTitle };
                    // One sheet, named after the pane title captured during layout.
                    ExcelExport.CreateExcel(filename, dataTable, sheetNames);
                    // Restores the Word selection that was saved before export.
                    wordSelection.Select();
                    Logger.LogAppInfo("导出报告结束");
                    string msg = "报告导出成功。";
                    // When the number of ranges reaches ExportLimit, the message tells the user
                    // that not every line number could be exported and to export in batches.
                    if (checkedrang.Count >= ExportLimit)
                    {
                        msg = "审校结果过多无法导出全部行号信息，如有需要可通过勾选的方式进行分批导出。";
                    }
                    MessageBoxEx.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    MessageBoxEx.Show("结果导出失败，请确认文件是否被占用。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                }
                finally
                {
                    // Button text and state are restored whether the export succeeded or not.
                    btnExport.Text = "导出结果";
                    btnExport.Enabled = true;
                }
            }
        }
        private void GetExportRow(List<DataGridViewRow> checkRows, List<Range> rangeList)
        {
            
            #region 设置选中行

            // Unless the header checkbox is set, only checked rows are exported.
            if (!cbHeader._checked)
            {
                for (int rowIndex = 0, coutTemp = dgvSymbol.RowCount; rowIndex < coutTemp; rowIndex++)
                {
                    if (Convert.ToBoolean(dgvSymbol.Rows[rowIndex].Cells[0].Value))
                    {
                        checkRows.Add(dgvSymbol.Rows[rowIndex]);

                        var contentIdString = dgvSymbol.Rows[rowIndex].Cells["ContentId"].Value.ToString();
                        if (contentControlDict.ContainsKey(contentIdString)
                              && null != contentControlDict[contentIdString]
                              && null != contentControlDict[contentIdString].Range)
                        {
                            rangeList.Add(contentControlDict[contentIdString].Range);
                        }
                    }
                }
            }
            // All rows are exported when the header is checked or when nothing is checked; rows
            // without a live control still export, but add no range.
            if (cbHeader._checked || checkRows.Count == 0)
            {
                for (int rowIndex = 0, coutTemp = dgvSymbol.RowCount; rowIndex < coutTemp; rowIndex++)
                {
                    checkRows.Add(dgvSymbol.Rows[rowIndex]);
                    var contentIdString = dgvSymbol.Rows[rowIndex].Cells["ContentId"].Value.ToString();
                    if (contentControlDict.ContainsKey(contentIdString)
                           && null != contentControlDict[contentIdString]
                           && null != contentControlDict[contentIdString].Range)
                    {
                        rangeList.Add(contentControlDict[contentIdString].Range);
                    }
                }
            }
            #endregion
        }

        private void AddContent(StreamWriter streamWriter, DataGridViewRow row, Dictionary<int, int> lineDict, int i,bool hasRealityPage)
        {
            string[] modifyOrSuspicious = new[] { "千分位检查", "连接符号检查" };

            string category = row.Cells["InspectCategory"].Value.ToString();
            string inspectType = row.Cells["InspectType"].Value.ToString();
            StringBuilder outSb = new StringBuilder();

            // Thousands and connector rows in the "correct" category write nothing.
            if (inspectType == modifyOrSuspicious[0] || inspectType == modifyOrSuspicious[1])
            {
                if (category.Contains(inspectTypes[2]))
                {
                    return;
                }
            }
            outSb.Append(inspectType);
            outSb.Append(',');

            // Connector content containing "-" gets a leading space before CSV quoting.
            if (inspectType == modifyOrSuspicious[1] && row.Cells["Content"].Value.ToString().Contains("-"))
            {
                outSb.Append(Common.BaseClass.CsvString(" " + row.Cells["Content"].Value));
            }
            else
            {
                outSb.Append(Common.BaseClass.CsvString(row.Cells["Content"].Value.ToString()));
            }

            outSb.Append(',');
            outSb.Append(Common.BaseClass.CsvString(row.Cells["Lookup"].Value.ToString()));
            outSb.Append(',');
            var contentIdString = row.Cells["ContentId"].Value.ToString();
            // An unknown or dead control writes "第0页第0行" for each page column, so the column count
            // stays the same.
            if (contentControlDict.ContainsKey(contentIdString))
            {
                if (null == contentControlDict[contentIdString]
                    || null == contentControlDict[contentIdString].Range)
                {
                    outSb.Append("第0页第0行");
                    if (hasRealityPage)
                    {
                        outSb.Append(",");
                        outSb.Append("第0页第0行");
                    }
                }
                else
                {
                    string startPage = "";
                    string _realityPage = "";
                    var startPageDict = _pageRangedict.ToDictionary(k => k.Key, v => v.Value.orderPage);
                    var realityPageDict = _pageRangedict.ToDictionary(k => k.Key, v => v.Value.realityPage);
                    if (startPageDict.Count != 0)
                    {
                        startPage = Convert.ToString(PaneCommon.GetContentPage(startPageDict, contentControlDict[contentIdString].Range.Start));
                    }
                    if (startPageDict.Count != 0)
                    {
                        _realityPage = Convert.ToString(PaneCommon.GetContentPage(realityPageDict, contentControlDict[contentIdString].Range.Start));
                    }
                    var startLine = 0;
                    if (lineDict.ContainsKey(contentControlDict[contentIdString].Range.Start))
                    {
                        startLine = Convert.ToInt32(lineDict[contentControlDict[contentIdString].Range.Start]);
                    }
                    // Footnote and endnote results take their page from Word, as in
                    // btnExport_Click.
                    if (row.Cells["Content"].Value.ToString().Contains("【脚注/尾注】"))
                    {
                        startPage = contentControlDict[contentIdString].Range.get_Information(WdInformation.wdActiveEndPageNumber).ToString();
                        if (hasRealityPage) {
                            _realityPage = contentControlDict[contentIdString].Range.get_Information(WdInformation.wdActiveEndAdjustedPageNumber).ToString();
                        }
                    }
                    outSb.Append(string.Format("第{0}页第{1}行", startPage, startLine));
                    if (hasRealityPage)
                    {
                        outSb.Append(",");
                        outSb.Append(string.Format("第{0}页第{1}行", _realityPage, startLine));
                    }
                }

            }
            else
            {
                outSb.Append("第0页第0行");
                if (hasRealityPage)
                {
                    outSb.Append(",");
                    outSb.Append(string.Format("第{0}页第{1}行", "0", "0"));
                }
            }
            outSb.Append(',');
            outSb.Append(Common.BaseClass.CsvString(row.Cells["Context"].Value.ToString()));
            // Writes one CSV line: type, result, suggestion, the page column(s), then context.
            streamWriter.WriteLine(outSb.ToString());
        }

        private void dgvSymbol_KeyUp(object sender, KeyEventArgs e)
        {
            int anchorSelected = -1;
            DataGridViewMultSelected def = new DataGridViewMultSelected(dgvSymbol, this.cbHeader);
            // KeysSelected returns the anchor row after keyboard navigation, or −1 when nothing
            // changed.
            anchorSelected = def.KeysSelected(e);
            if (-1 != anchorSelected)
            {
                charsPane.ActiveContent(dgvSymbol, contentControlDict, anchorSelected);
            }
        }

        /// <summary>
        /// 反馈报告
        /// </summary>
        private void btnFeedback_Click(object sender, EventArgs e)
        {
            try
            {
                JArray array = new JArray();


                // One JSON object per checked row; nothing is sent when no row is checked.
                for (int rowIndex = 0, coutTemp = dgvSymbol.RowCount; rowIndex < coutTemp; rowIndex++)
                {
                    if (Convert.ToBoolean(dgvSymbol.Rows[rowIndex].Cells[0].Value))
                    {
                        string Content = dgvSymbol.Rows[rowIndex].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                        var inspectType = dgvSymbol.Rows[rowIndex].Cells["InspectType"].Value.ToString();
                        // The suffix is cut off the type so it matches the keys of typeDict.
                        if (inspectType.Contains('('))
                        {
                            inspectType = inspectType.Substring(0, inspectType.IndexOf('('));
                        }
                        var Lookup = dgvSymbol.Rows[rowIndex].Cells["Lookup"].Value.ToString();
                        // The detail text is built from the row's content control.
                        var Detail = charsPane.DetailString(dgvSymbol.Rows[rowIndex].Cells["ContentId"].Value.ToString(), contentControlDict);

                        var obj = new JObject();
                        obj.Add(new JProperty("id", 1));
                        obj.Add(new JProperty("problemDesc", Content));
                        obj.Add(new JProperty("problemOpinion", Lookup));
                        obj.Add(new JProperty("problemTypeId", "1"));
                        obj.Add(new JProperty("errorType", typeDict[inspectType].ToString()));
                        obj.Add(new JProperty("detail", Detail));
                        array.Add(obj);
                    }
                }

                if (array.Count == 0)
                {
                    return;
                }
                // Returns without sending when JudgeHttpEnvironment returns false.
                if (!LoginReview.JudgeHttpEnvironment())
                {
                    return;
                }
                // The endpoint is built from the HttpHost setting in the ReviewProperty section.
                var host = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-word-provider/word/problem/addProblem";
                var res = Common.Http.HttpPostRequest(host, array.ToString(), "login", 300000);
                if (!string.IsNullOrEmpty(res))
                {
                    Logger.LogAppInfo("误报反馈服务器返回参数：" + res);
                    var resObj = JsonConvert.DeserializeObject(res) as JToken;
                    // Status "0" means success; any other status logs the server message and asks
                    // the user to reopen the table.
                    var status = resObj["status"].ToString();
                    if (status.Equals("0"))
                    {
                        MessageBoxEx.Show("误报反馈成功。", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                    }
                    else
                    {
                        Logger.LogAppInfo(resObj["message"].ToString());
                        MessageBoxEx.Show("数据保存状态失效，请关闭并重新打开勘误表。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                    }
                }
                else
                {
                    // An empty response is reported to the user as a network problem.
                    MessageBoxEx.Show("网络异常，请稍后重试。", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void dgvSymbol_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // With the checkbox at index 0, columns 0 to 4 are the checkbox, Id, ContentId,
            // InspectType and Rule, and they get no tooltip.
            if (e.ColumnIndex < 5 || e.RowIndex < 0 || dgvSymbol.Rows.Count <= 0)
            {
                return;
            }
            // Column 7 is Lookup and shows its own text; every later column shows the row's Source
            // value.
            if (e.ColumnIndex == 7)
            {
                dgvSymbol.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = dgvSymbol.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
            else
            {
                var source = dgvSymbol.Rows[e.RowIndex].Cells["Source"].Value.ToString();
                dgvSymbol.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = string.IsNullOrEmpty(source) ? "" : source;
            }
        }

        private void dgvSymbol_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Each width change is saved and the grid repainted.
            SaveAdaptationColumnWidth();
            dgvSymbol.Refresh();
        }

        /// <summary>
        /// 漏报反馈按钮监听接口
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void btnMissRptFb_Click(object sender, EventArgs e)
        {
            // Opens the missed-report dialog for this document modally, passing 1.
            Advice advice = new Advice(this._document, 1);
            advice.ShowDialog();
        }
  
    }
}
