/*
 * Shows the proofreading results stored in the active Word document's custom XML under one
 * namespace as a grid, links each row to the content control that marks the hit in the text, and
 * lets the user modify, clear, ignore, export or report the ticked rows. The constructor calls
 * Init, which checks the result tree through CharsPane and then runs ControlInformation.
 * ControlInformation fills contentControlDict and the DataTable dtMode, and PanelRefresh binds a
 * filtered, position-sorted view of that table to the grid. Grid selection and Word's
 * ContentControlOnEnter event keep the selected row and the selected mark in step. TypeSelect
 * reads the tick cells of column 0, which the Load handler inserts, into typeStr and enables the
 * buttons. ModifyOrClear and the ignore worker then edit the document, the review XML and the
 * bound rows together.
 */
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using DocumentFormat.OpenXml.VariantTypes;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;
using BrabeDex.Plugin.Core;
using Application = Microsoft.Office.Interop.Word.Application;
using Document = Microsoft.Office.Interop.Word.Document;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Task = System.Threading.Tasks.Task;
using BrabeDex.Plugin.Core.Controls;
using Range = Microsoft.Office.Interop.Word.Range;
using CheckBox = System.Windows.Forms.CheckBox;

namespace BrabeDex.Plugin.Journal
{
    /// <summary>
    /// 勘误列表
    /// </summary>
    public partial class CorrigendumCtrl : UserControl
    {
        /// <summary>
        /// Host plugin object; it gives access to the Word application, the open task pane and the
        /// active document.
        /// </summary>
        private IPluginApplication _pluginApplication;
        /// <summary>
        /// Document captured at construction; every later operation works on it, except the ignore
        /// worker's finally block, which re-reads the active document.
        /// </summary>
        private Document _document;
        private string _nameSpace;
        /// <summary>
        /// Keyed by content control ID. After ControlInformation it holds the body controls plus
        /// the footnote and endnote controls merged in, so every row's ContentId can be looked up
        /// here.
        /// </summary>
        private Dictionary<string, ContentControl> contentControlDict; // 内容控件字典
        /// <summary>
        /// Footnote and endnote controls kept apart while GetContentDict runs; they are appended to
        /// contentControlDict afterwards in document order.
        /// </summary>
        private Dictionary<string, ContentControl> noteContentControlDict; // 脚注、尾注内容控件字典
        /// <summary>
        /// Inspect types currently shown. ControlInformation replaces it, LoadGroupBox reorders it,
        /// and the type checkboxes narrow it to the checked subset; its Count is the type total
        /// shown in the status label.
        /// </summary>
        private HashSet<string> typeClass = new HashSet<string>(); // 当前种类错误
        /// <summary>
        /// Content strings handled by the last ignore run; the worker sets it and Ignore then drops
        /// every grid row whose content is in it.
        /// </summary>
        private HashSet<string> ignoreTitle = new HashSet<string>(); // 点击本机忽略后忽略的内容
        // 数据来源
        private DataTable dtMode;
        // 可修改类型
        private List<string> modifyList;
        //datagrid列名称
        private string[] inspectTypes;
        // 连接符类型
        private JoinSymbol join;
        // 检查类型集合
        private string typeStr;
        /// <summary>
        /// Row whose tick cell was set by the last ContentControlOnEnter; the tick is cleared when
        /// another control is entered.
        /// </summary>
        private DataGridViewRow preRow; // 前一个datagridViewRow

        /// <summary>
        /// Page map keyed by position, rebuilt on every export by PaneCommon.PageRangeDict and read
        /// by AddContent to turn a range start into order and actual page numbers.
        /// </summary>
        private Dictionary<int, PageStruct> _pageRangedict; // PageNum：key value
        /// <summary>
        /// Passed to CharsPane and used as the key for the operation record and the saved pane and
        /// column widths.
        /// </summary>
        private string _type; // SBCheck错别字 BCCompare
        /// <summary>
        /// Header cell of the tick column created in the Load handler; its _checked flag says every
        /// row is ticked and makes export take all rows.
        /// </summary>
        private DatagridViewCheckBoxHeaderCell cbHeader;
        /// <summary>
        /// Helper that does the work on the result tree and the content controls: checks,
        /// dictionary and table building, mark activation and text fixes.
        /// </summary>
        private CharsPane charsPane;
        /// <summary>
        /// Vertical DPI scale; it stays 1 until the Load handler sets it and multiplies the pixel
        /// offsets used in layout and row heights.
        /// </summary>
        private float _scaleY;
        private bool displayLimit;      //显示个数超出设定限制

        /// <summary>
        /// 勘误列表：读取文档中 nameSpace 下的审校结果并显示
        /// </summary>
        public CorrigendumCtrl(IPluginApplication pluginApplication, bool isToggleBotton, string nameSpace, string buttonid)
        {
            // InitializeComponent must come first because Init, called below, writes to designer
            // controls such as queueFrm1 and groupBox1.
            InitializeComponent();
            _pluginApplication = pluginApplication;
            _document = pluginApplication.CesApplication.Application.ActiveDocument;
            _nameSpace = nameSpace;
            _type = buttonid;
            charsPane = new CharsPane(pluginApplication.CesApplication.Application, isToggleBotton, nameSpace, buttonid);
            contentControlDict = new Dictionary<string, ContentControl>();
            noteContentControlDict = new Dictionary<string, ContentControl>();
            dtMode = new DataTable();
            modifyList = new List<string>();
            // Index 2 is the category treated as correct: the thousandth modify path, CSV export
            // and the Suspicious filter all compare against it.
            inspectTypes = new[] { "错误", "可疑", "正确" };
            // Cleared and refilled on each export, so it only needs to exist here.
            _pageRangedict = new Dictionary<int, PageStruct>();
            // Neutral scale until the Load handler measures the real one, so layout done before
            // Load uses unscaled offsets.
            _scaleY = 1f;
            // Each resize of the control re-lays out the panes and saves the column widths.
            this.SizeChanged += CorrigendumCtrl_SizeChanged;
            // Lets a click inside a marked span in Word select the matching grid row.
            _document.ContentControlOnEnter += ActiveDocument_ContentControlOnEnter;
            // Init runs before the control is shown, so a missing or empty result already leaves
            // IsAccessible false for the host to check.
            Init(isToggleBotton, buttonid);
        }

        /// <summary>
        /// Loads the result tree and stops with a message at the first failed check: not run, no
        /// data, or results no longer valid; otherwise it builds the grid, the queue bar and the
        /// type checkboxes.
        /// </summary>
        public void Init(bool isToggleBotton, string buttonid = "")
        {
            try
            {
                // isToggleBotton is passed through to the tree loader; the same root is used for
                // all three checks below.
                var root = Utility.LoadDocCustomTree(_document, _nameSpace, isToggleBotton);
                if (!charsPane.HasExecute(root))
                {
                    MessageBoxEx.Show("无结果，请重新检查。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                // HasExecute and HasData are checked in this order, so a tree that never ran gives
                // the "re-check" message, not "no errors".
                if (!charsPane.HasData(root))
                {
                    MessageBoxEx.Show("稿件无错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                // Must run before HasResult, which receives dtMode and typeClass and only sees
                // them filled after this call.
                ControlInformation(root);
                if (!charsPane.HasResult(root, dtMode, typeClass))
                {
                    MessageBoxEx.Show("结果已失效。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    this.IsAccessible = false;
                    return;
                }
                PanesCollection panesCollection = new PanesCollection();
                // Queue of result panes present in the document; OnlySole decides whether this
                // pane is the only one, and the bar is hidden in that case.
                var results = panesCollection.PanesQueue(_document);
                if (results.OnlySole(buttonid))
                {
                    queueFrm1.Visible = false;
                }
                else
                {
                    queueFrm1.Visible = true;                  
                    // SetParms passes the queue and this pane's button id to the bar.
                    queueFrm1.SetParms(results, buttonid);
                }

                // The checkboxes are built only after typeClass is final, one per type.
                this.LoadGroupBox();
                // The order of this list matters: btnModify_Click maps its entries 0 to 4 to
                // specific modification kinds.
                this.modifyList = charsPane.GetModifyList();
                // Reached only when all checks passed; an exception leaves IsAccessible as it was
                // and is only logged.
                this.IsAccessible = true;

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        // 整理检查结果，获取控件与retTable
        public void ControlInformation(XmlNode root)
        {
            string prefix = "a";       //命名空间的前缀必须和customUI标签保持一致
            // Distinct inspectType values of every Review node; GetContentDict uses them to gather
            // the matching controls.
            HashSet<string> hasCheckType = new HashSet<string>();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(root.OwnerDocument.NameTable);
            // The prefix is bound to the pane's namespace so the XPath below can address Review
            // elements.
            nsmgr.AddNamespace(prefix, _nameSpace);
            // Clears all three collections so a refresh starts empty and stale control references
            // from an earlier run are dropped.
            dtMode.Clear();
            if (contentControlDict.Count != 0)
                contentControlDict.Clear();
            if (noteContentControlDict.Count != 0)
                noteContentControlDict.Clear();
            if (typeClass.Count != 0)
                typeClass.Clear();

            try
            {
                // ".//a:Review[@inspectType]" selects every Review descendant that has an
                // inspectType attribute; nodes without it are neither counted nor typed.
                XmlNodeList nodes = root.SelectNodes(string.Format(".//{0}:{1}[@{2}]", prefix, "Review", "inspectType"), nsmgr);
                foreach (XmlNode node in nodes)
                {
                    string type = node.Attributes["inspectType"].Value;
                    hasCheckType.Add(type);
                }
                // The flag is set afresh on every call, so a refresh with fewer results drops it. It
                // is passed into GetContentDict and GetMode and adds the over-limit note in
                // ShowResultMessage.
                displayLimit = false;
                // The limit is compared with the number of Review nodes, not with the number of
                // distinct types. For example, with a limit of 1000, 1200 nodes of 3 types set the
                // flag.
                if (nodes.Count > StringDefinition.ResultsDisplayLimit)
                {
                    displayLimit = true;
                }
                // Fills both dictionaries by reference and returns the result titles, which become
                // the displayed type set.
                var resultTitle = charsPane.GetContentDict(hasCheckType, ref contentControlDict, ref noteContentControlDict, displayLimit, false);
                typeClass = new HashSet<string>(resultTitle);
                // With no titles or no controls the table is emptied and PanelRefresh is skipped,
                // so the grid is not rebound here.
                if (typeClass.Count == 0 || (contentControlDict.Count == 0 && noteContentControlDict.Count == 0))
                {
                    this.dtMode.Clear();
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failure while collecting controls ends the method, so GetMode is not called.
                Logger.LogException(ex);
                return;
            }

            try
            {
                // Note controls are appended in ascending range start. An ID already in
                // contentControlDict makes Add throw; the catch below logs it, and GetMode and
                // PanelRefresh are skipped for that call.
                var keyValuePair = noteContentControlDict.OrderBy(n => n.Value.Range.Start).ToList();
                foreach (var keyValue in keyValuePair)
                {
                    contentControlDict.Add(keyValue.Key, keyValue.Value);
                }

                // dtMode is replaced by a new table rather than refilled, so the view bound later
                // comes from this object.
                this.dtMode = charsPane.GetMode(root, contentControlDict, noteContentControlDict, displayLimit, false);
                PanelRefresh(typeClass);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Rebinds the grid to dtMode's default view filtered to the given types and resets the
        /// selection, the buttons and the context menu checks.
        /// </summary>
        private void PanelRefresh(HashSet<string> typeCount)
        {
            // The context menu with the Suspicious, All and same-result entries is attached to the
            // grid.
            dgvSymbol.ContextMenuStrip = typeMenu;
            string temStr = string.Empty;
            // An empty set becomes an equality filter on InspectCategory rather than an empty
            // filter, because an empty RowFilter would show every row.
            if (typeCount.Count == 0)
            {
                temStr = string.Format("InspectCategory = '不显示内容'");
            }
            else
            {
                var b = true;
                // Builds prefix matches joined by "or". For example, {"A","B"} gives "InspectType
                // LIKE 'A%' or InspectType LIKE 'B%'", so a type value with a "(…)" suffix still
                // matches.
                foreach (var str in typeCount)
                {
                    if (b)
                    {
                        temStr = string.Format("InspectType LIKE '{0}%'", str);
                    }
                    else
                    {
                        var s = string.Format(" or InspectType LIKE '{0}%'", str);
                        temStr += s;
                    }
                    b = false;
                }
            }

            // Sorting by RangeStart keeps the rows in document order after every rebind.
            this.dtMode.DefaultView.Sort = "RangeStart ASC";
            var dataView = this.dtMode.DefaultView;
            dataView.RowFilter = temStr;
            // The grid binds to the shared DefaultView, so later RowFilter changes on
            // dtMode.DefaultView act on the grid directly.
            dgvSymbol.DataSource = dataView;
            dgvSymbol.ClearSelection();
            // Nothing is ticked after a rebind, so the action buttons start disabled until
            // TypeSelect enables them.
            btnModify.Enabled = false;
            btnReset.Enabled = false;
            btnLocalIgnore.Enabled = false;
            // Only the menu check marks are set here; the Suspicious filter itself is applied by
            // Suspicious_Click.
            Suspicious.Checked = true;
            All.Checked = false;
        }
        /// <summary>
        /// Shows the type box and rebuilds one checked checkbox per type in typeClass, each wired
        /// to cbErrorPattern_CheckedChanged.
        /// </summary>
        private void LoadGroupBox()
        {
            try
            {
                groupBox1.Visible = true;
                // Clearing first keeps a refresh from adding a second set of checkboxes.
                if (flowLayoutPanel1.Controls.Count != 0)
                    flowLayoutPanel1.Controls.Clear();
                // Rearrange returns the display order; typeClass is replaced by it, so later loops
                // see the same order.
                typeClass = charsPane.Rearrange(typeClass);
                foreach (var str in typeClass)
                {
                    // Name and Text both hold the type string; cbErrorPattern_CheckedChanged reads
                    // Name back as the filter value, so the two must stay equal to the type.
                    var checkBox = new CheckBox
                    {
                        AutoSize = true,
                        Name = str.ToString(),
                        Size = new Size(78, 16),
                        Text = str.ToString(),
                        UseVisualStyleBackColor = true,
                        Visible = true,
                        Checked = true
                    };
                    checkBox.CheckedChanged += new EventHandler(cbErrorPattern_CheckedChanged);
                    flowLayoutPanel1.Controls.Add(checkBox);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Writes the status label: a summary of type and row counts when isSelect is false,
        /// otherwise the rule text passed in msg.
        /// </summary>
        private void ShowResultMessage(string msg, bool isSelect)
        {
            string strText = string.Empty;
            if (!isSelect)
            {
                // l is the grid's current row count, that is the rows left after filtering and
                // deletion.
                int l = dgvSymbol.RowCount == 0 ? 0 : dgvSymbol.RowCount;
                // For example, msg "3" with 25 rows gives "检查结果：共3种错误类型，25处错误".
                strText = string.Format("检查结果：共{0}种错误类型，{1}处错误", msg, l.ToString());
                if (displayLimit)
                {
                    // When ControlInformation found more nodes than the display limit, a note is
                    // appended saying that more results may exist.
                    strText += string.Format("（实际结果共{0}种错误类型，并可能多于{1}处错误，您可以在处理完现有结果后再次进行审校即可获得新的结果。）", msg, l);
                }
            }
            else
            {
                strText = string.Format("建议规则：{0}", msg);
            }
            this.lbText.Text = strText;
        }
        /// <summary>
        /// Stacks the queue bar, the button panel, the type box, the grid and the status label from
        /// the top of the pane, gives each the pane width less a small margin, and then saves the
        /// widths.
        /// </summary>
        private void CorrigendumCtrl_SizeChanged(object sender, EventArgs e)
        {
            //重新设置datagridView的大小
            try
            {
                // Layout only happens while a task pane is open; otherwise nothing moves.
                Microsoft.Office.Tools.CustomTaskPane ctp = _pluginApplication.CesApplication.PaneOpened();
                if (ctp != null)
                {
                    int bottom = 0;
                    // Common width: the pane control's right edge less 6 scaled pixels.
                    var cWidth = ctp.Control.Right - (int)(6 * _scaleY);
                    if (queueFrm1.Visible)
                    {
                        queueFrm1.Width = this.Width;
                        queueFrm1.Location = new Point(0, 0);
                        // With the queue bar visible, the button panel starts 3 scaled pixels
                        // below the bar's bottom instead of at the top.
                        bottom = queueFrm1.Bottom;
                        flowLayoutPanel2.Location = new Point((int)(3.0f * _scaleY), bottom + (int)(3.0f * _scaleY));
                    }
                    else
                    {
                        flowLayoutPanel2.Location = new Point((int)(3.0f * _scaleY), (int)(3.0f * _scaleY));
                    }
                    // bottom adds the value FormHandle returns for the wrapped buttons, and the
                    // panel height is that total less the panel's own top.
                    bottom += FormHandle.GetPanelLocation(ref flowLayoutPanel2);
                    flowLayoutPanel2.Height = bottom - flowLayoutPanel2.Location.Y;
                    flowLayoutPanel2.Width = cWidth;
                    flowLayoutPanel1.Dock = DockStyle.Fill;
                    groupBox1.Location = new Point((int)(3.0f * _scaleY), flowLayoutPanel2.Bottom + (int)(2.0f * _scaleY));
                    // The type box height follows the checkbox panel plus 28 scaled pixels, so
                    // wrapped checkbox rows stay visible.
                    bottom = FormHandle.GetPanelLocation(ref flowLayoutPanel1);
                    groupBox1.Height = bottom + (int)(28.0f * _scaleY);
                    groupBox1.Width = cWidth;
                    dgvSymbol.Location = new Point((int)(3.0f * _scaleY), groupBox1.Bottom + (int)(2.0f * _scaleY));
                    // The grid takes the pane height left below the type box after reserving room
                    // for the status label.
                    dgvSymbol.Height = ctp.Control.Bottom - (groupBox1.Bottom + lbText.Height);
                    dgvSymbol.Width = cWidth;
                    lbText.Location = new Point((int)(3.0f * _scaleY), dgvSymbol.Bottom);
                    lbText.Width = cWidth;

                    // Widths are saved after every resize, keyed by the pane type.
                    SaveAdaptationColumnWidth();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Rebuilds the type filter from the checked boxes, refilters the grid and resets the
        /// header tick.
        /// </summary>
        private void cbErrorPattern_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Collects the Name of every checked box. Unchecking all of them gives an empty
                // set, which PanelRefresh turns into its equality filter.
                HashSet<string> temClass = new HashSet<string>();
                foreach (CheckBox cbControl in flowLayoutPanel1.Controls)
                {
                    if (cbControl.Checked)
                    {
                        temClass.Add(cbControl.Name);
                    }
                }
                PanelRefresh(temClass);
                // Set directly on the header cell, because PanelRefresh clears every tick.
                cbHeader._checked = false;
                // typeClass becomes the checked subset, so status counts and the Suspicious and
                // All filters then use only these types.
                typeClass = temClass;
                dgvSymbol.ClearSelection();
                ShowResultMessage(temClass.Count.ToString(), false);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Moves Word's selection to the mark of the current row whenever the grid selection
        /// changes.
        /// </summary>
        private void dgvSymbol_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // With no rows there is no current cell to follow.
                if (dgvSymbol.Rows.Count == 0)
                {
                    return;
                }
                // The row comes from CurrentCell, so a null current cell throws and is logged by
                // the catch.
                var rowIndex = dgvSymbol.CurrentCell.RowIndex;
                // ActiveContent selects the content control of that row in the document.
                charsPane.ActiveContent(dgvSymbol, contentControlDict, rowIndex);
                var rule = dgvSymbol.Rows[rowIndex].Cells["Rule"].Value.ToString();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Runs when the Word cursor enters a content control: it finds the row with that control's
        /// ID, selects and ticks it, shows the status, and records the position for
        /// LocateOperation.
        /// </summary>
        private void ActiveDocument_ContentControlOnEnter(ContentControl ContentControl)
        {
            // Returns early when the first selected row already refers to the entered control, so
            // entering the control the grid itself selected does no more work.
            if (dgvSymbol.CurrentCell != null && dgvSymbol.SelectedRows.Count > 0)
            {
                var temContentId = dgvSymbol.SelectedRows[0].Cells["ContentId"].Value.ToString();
                if (temContentId.Equals(ContentControl.ID))
                {
                    return;
                }
            }
            //鼠标按键按下,dgv调换位置,return
            if (MouseAndKeyEvent.Down())
            {
                return;
            }
            // Screen updates are turned off during the search and selection and turned back on at
            // the end.
            _document.Application.ScreenUpdating = false;
            // The grid is made writable while the tick cells are set and made read-only again at
            // the end.
            dgvSymbol.ReadOnly = false;
            string conId = ContentControl.ID;

            dgvSymbol.ClearSelection();

            // Controls not in the dictionary, such as those of other panes, only clear the grid
            // selection.
            if (contentControlDict.ContainsKey(conId) && dgvSymbol.Rows.Count != 0)
            {
                if (null != preRow)
                {
                    // Only the previously ticked row is unticked; ticks set in other ways stay.
                    preRow.Cells[0].Value = false;
                }
                // Linear scan comparing each row's ContentId with the control ID; the first match
                // wins.
                for (int i = 0; i < dgvSymbol.Rows.Count; i++)
                {
                    if (conId.Equals(dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString()))
                    {
                        // Scrolls the matched row into view before selecting it.
                        ReviewCommonLogic.SetFirstDisplayedScrollingRowIndex(dgvSymbol, i);
                        dgvSymbol.Rows[i].Cells["Id"].Selected = true;
                        dgvSymbol.Rows[i].Selected = true;
                        dgvSymbol.Rows[i].Cells[0].Value = true;
                        contentControlDict[conId].Range.Select();
                        preRow = dgvSymbol.Rows[i];
                        // The rule text is shown when every visible type belongs to
                        // StringDefinition.formatSubject; otherwise the type and row summary is
                        // shown.
                        if (typeClass.All(t => StringDefinition.formatSubject.Any(f => f == t)))
                        {
                            ShowResultMessage(dgvSymbol.Rows[i].Cells["Rule"].Value.ToString(), true);
                        }
                        else
                        {
                            ShowResultMessage(typeClass.Count.ToString(), false);
                        }
                        // For a row after the first, the entered ID and the ContentId of the row
                        // above are saved. For example, a match at row 4 saves row 3's ID, which
                        // LocateOperation reads on the next load.
                        if (i > 0)
                        {
                            i -= 1;
                            string lastContId = dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString();
                            Utility.SaveOperationRecord(_document, _type, conId, lastContId);
                        }
                        break;
                    }
                }

                string strSelect = "";
                // TypeSelect updates typeStr and the button states for the new tick; the text of
                // rows that can't be revised is not used here.
                TypeSelect(ref strSelect);
            }
            dgvSymbol.ReadOnly = true;
            _document.Application.ScreenUpdating = true;
        }

        /// <summary>
        /// Re-runs the full Init with toggle false and an empty button id, which rebuilds the
        /// table, the filter and the type checkboxes.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.Init(false, "");
        }

        /// <summary>
        /// Asks for confirmation only when more than one row is ticked; 0 or 1 returns true without
        /// a prompt.
        /// </summary>
        private bool ShowMessage(int num)
        {
            if (num > 1)
            {
                var dir = MessageBoxEx.Show("是否修改选中记录？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, false);
                if (DialogResult.No == dir)
                {
                    return false;
                }
            }
            return true;
        }
        // 逐条修改
        private void btnModify_Click(object sender, EventArgs e)
        {
            string strSelect = "";
            // TypeSelect sets typeStr to the single ticked type and lists the ticked rows whose
            // Revisability is false in strSelect.
            var num = this.TypeSelect(ref strSelect);
            // Any row that can't be revised blocks the whole run; the message lists those rows by
            // number and content.
            if (!string.IsNullOrEmpty(strSelect))
            {
                string msg = string.Format("您选中的记录包含\"无效建议内容\"的数据，因此无法进行自动修改，如下：\n\n{0}\n请重新选择需要修改的记录，再执行\"自动修改\"功能", strSelect);
                MessageBoxEx.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                return;
            }
            // modifyList[0] maps to the thousandth-separator fix.
            if (typeStr == modifyList[0])
            {
                if (!ShowMessage(num))
                {
                    return;
                }
                ModifyOrClear(true, typeStr, Types.Thousandth);
            }
            // 连接符
            else if (typeStr == modifyList[1])
            {
                // The connector kind is chosen in a dialog; the fix runs only when the dialog
                // reports isClose, and the choice is stored in join for ModifyOrClear.
                ConnectorTypes c = new ConnectorTypes();
                c.ShowDialog();
                if (c.isClose)
                {
                    join = c.join;
                    ModifyOrClear(true, typeStr, Types.Level);
                }
            }
            else if (typeStr == modifyList[2] || (modifyList.LastIndexOf(typeStr) > 4))
            {
                if (!ShowMessage(num))
                {
                    return;
                }
                ModifyOrClear(true, typeStr, Types.FullFormat);
            }
            else if (typeStr == modifyList[3])
            {
                if (!ShowMessage(num))
                {
                    return;
                }
                ModifyOrClear(true, typeStr, Types.HalfFull);
            }
            else if (typeStr == modifyList[4])
            {
                if (!ShowMessage(num))
                {
                    return;
                }
                this.ModifyOrClear(true, typeStr, Types.Set41);
            }
            else
            {
                // Covers no tick, and more than one type, whose typeStr "多种类别" matches no list
                // entry.
                if (num == 0)
                {
                    MessageBoxEx.Show("请选中其中一条记录!", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                }
                else
                {
                    MessageBoxEx.Show("仅支持对一种类型的错误进行批量修改!", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                }
            }
        }

        // 生成XPath字符串字面量，避免内容中的引号破坏表达式
        private static string XPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        //执行修改和清空操作，保证可撤销
        private void ModifyOrClear(bool status, string typeStr = null, Types type = Types.NoConnector)
        {
            WordState wordState = null;
            try
            {
                bool IsModify = true; //状态为修改则为真
                int num = 0;
                // btnReset is enabled only when TypeSelect found ticked rows, so its state serves
                // as the "something is ticked" check for both modify and clear.
                if (!btnReset.Enabled)
                {
                    MessageBoxEx.Show("请先选中需要清除的内容。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                    return;
                }
                dgvSymbol.ReadOnly = false;
                // Word's current settings are saved, and FinalState applies the working state;
                // InitState restores them at the end or in the catch.
                wordState = new WordState(_pluginApplication.CesApplication.Application);
                wordState.SaveInitState();
                wordState.FinalState();
                //提取后台内容，附带examine的【审校字词】信息
                XmlDocument xmlDoc = new XmlDocument();
                // The review XML is loaded into a separate XmlDocument, edited in memory and
                // written back as a whole after the loop.
                xmlDoc.LoadXml(charsPane.GetPackInfoPart(_document));
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                nsmgr.AddNamespace("d", _nameSpace);
                XmlNode root = xmlDoc.SelectSingleNode(string.Format("//d:{0}", "ReviewRoot"), nsmgr);

                int rowNum = 0;
                // begin, end and alterRange keep the last handled row's values, so the selection
                // made after the loop lands on the last changed text.
                object begin = 0, end = 0;
                Microsoft.Office.Interop.Word.Range alterRange = _document.Range(ref begin, ref end);
                // SelectionChanged is detached while rows are deleted, so the row that becomes
                // current does not select its mark and get ticked by ContentControlOnEnter.
                this.dgvSymbol.SelectionChanged -= new EventHandler(dgvSymbol_SelectionChanged);
                // RowCount is re-read on every pass because handled rows are deleted inside the
                // loop.
                for (int i = 0; i < dgvSymbol.RowCount; i++)
                {
                    // EditedFormattedValue also counts a tick that is still being edited and not
                    // yet committed.
                    var ischeckBox = dgvSymbol.Rows[i].Cells[0].EditedFormattedValue.ToString();
                    if (!string.Equals(ischeckBox, "true", StringComparison.CurrentCultureIgnoreCase))
                    { continue; }
                    rowNum = dgvSymbol.Rows[i].Index;
                    IsModify = true;
                    var contentId = dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString();
                    // The note marker is stripped so the text matches the content attribute stored
                    // in the XML and the text in the document.
                    var content = dgvSymbol.Rows[i].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                    var lookup = dgvSymbol.Rows[i].Cells["Lookup"].Value.ToString();
                    var inspectType = dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString();
                    // A "(…)" suffix is cut from the type. For example, "Type(x)" becomes "Type",
                    // which matches the inspectType attribute and the control titles.
                    if (inspectType.Contains('('))
                    {
                        inspectType = inspectType.Substring(0, inspectType.IndexOf('('));
                    }
                    // Only rows whose control is still in the dictionary change the document or
                    // the XML.
                    if (contentControlDict.ContainsKey(contentId))
                    {
                        alterRange = contentControlDict[contentId].Range;
                        if (!status)
                        {
                            //在点击清除时typeStr为空
                            typeStr = inspectType;
                        }
                        begin = alterRange.Start;
                        if (status)
                        {
                            // ChageRange locates the content text within the control's range; null
                            // means it wasn't found, so the row is kept and the user edits it by
                            // hand.
                            alterRange = BaseClass.ChageRange(_document, alterRange, content, false);
                            if (null == alterRange)
                            {
                                end = begin;
                                IsModify = false;
                                MessageBoxEx.Show("未匹配到待修改的内容，请手动修改。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                            }
                            else
                            {
                                switch (type)
                                {
                                    case Types.NoConnector:
                                        break;
                                    case Types.Thousandth:
                                        // Rows in the correct category are not rewritten, but end
                                        // is still taken from the range.
                                        if (!string.Equals(dgvSymbol.Rows[i].Cells["InspectCategory"].Value.ToString(), inspectTypes[2]))
                                        {
                                            alterRange.Text = charsPane.ProcessSpace(alterRange.Text);
                                            // Footnote and endnote ranges use a different
                                            // SetThousandth overload from body text.
                                            if (alterRange.StoryType == WdStoryType.wdFootnotesStory || alterRange.StoryType == WdStoryType.wdEndnotesStory)
                                            {
                                                FindReplaceGather.SetThousandth(ref alterRange, 3);
                                            }
                                            else
                                            {
                                                FindReplaceGather.SetThousandth(ref alterRange, true, 0, 4);
                                            }
                                        }
                                        end = alterRange.End;
                                        break;
                                    case Types.Level:
                                        charsPane.SetConnectives(ref alterRange, join);
                                        end = alterRange.End;
                                        break;
                                    case Types.FullFormat:
                                        var original = alterRange.Text;
                                        // An empty suggestion leaves the text as it was; end is
                                        // then start plus the new text's length.
                                        alterRange.Text = string.IsNullOrEmpty(lookup) ? original : lookup;
                                        end = alterRange.Start + alterRange.Text.Length;
                                        break;
                                    case Types.HalfFull:
                                        // After the conversion, begin and end are both reset from
                                        // the range so the selection covers the converted text.
                                        alterRange.Text = FullhalfanglesManager.Instance.fullangleStringToHalfangleString(alterRange.Text);
                                        end = alterRange.Start + alterRange.Text.Length;
                                        begin = alterRange.Start;
                                        break;
                                    case Types.Set41:
                                        if (alterRange.StoryType == WdStoryType.wdFootnotesStory || alterRange.StoryType == WdStoryType.wdEndnotesStory)
                                        {
                                            FindReplaceGather.InsertText4_1Space(ref alterRange);//兼容脚注尾注 大于四位阿拉伯数字前留1/4空
                                        }
                                        else
                                        {
                                            FindReplaceGather.InsertRang4_1Space(ref alterRange);
                                        }
                                        end = alterRange.End;
                                        break;
                                    default:
                                        break;
                                }

                                // Other Review nodes on the same control whose content contains
                                // the old text get it replaced by the new text, so the results
                                // left on that control keep matching the document.
                                var contentNodeList = root.SelectNodes(string.Format("./d:{0}[@{1}={2} and contains(@{3},{4})]", "Review", "id", contentId, "content", XPathLiteral(content)), nsmgr);
                                for (int childrenNum = 0; childrenNum < contentNodeList.Count; childrenNum++)
                                {
                                    var modifiedContent = contentNodeList[childrenNum].Attributes["content"].Value;
                                    modifiedContent = modifiedContent.Replace(content, alterRange.Text);
                                    contentNodeList[childrenNum].Attributes["content"].Value = modifiedContent;
                                }

                                // The node for this result is found by id, the new text and the
                                // type, and removed; nodes without an exact match are left in
                                // place.
                                XmlNode deletedNode = root.SelectSingleNode(string.Format("./d:{0}[@{1}={2} and @{3}={4} and @{5}={6}]", "Review", "id", contentId, "content", XPathLiteral(alterRange.Text), "inspectType", XPathLiteral(inspectType)), nsmgr);
                                if (null != deletedNode)
                                {
                                    root.RemoveChild(deletedNode);
                                }
                                // Counts only rows whose text was found and rewritten; the total
                                // is logged at the end.
                                num += 1;
                            }
                        }
                        else
                        {
                            end = alterRange.End;
                            // Clearing removes the node that matches the original content and the
                            // row's own type without touching the text.
                            XmlNode deletedNode = root.SelectSingleNode(string.Format("./d:{0}[@{1}={2} and @{3}={4} and @{5}={6}]", "Review", "id", contentId, "content", XPathLiteral(content), "inspectType", XPathLiteral(inspectType)), nsmgr);
                            if (null != deletedNode)
                            {
                                root.RemoveChild(deletedNode);
                            }
                        }
                    }
                    if (IsModify)
                    {
                        //处理对应字典中的内容
                        string sel = string.Format("ContentId='{0}' and InspectType LIKE '{1}%'", contentId, inspectType);
                        // Counts the table rows for this control and type, to know whether this is
                        // the control's last result of that type.
                        var dataRows = dtMode.Select(sel);
                        List<string> titles = contentControlDict[contentId].Title.Split(',').ToList();
                        // A control whose title holds only this type and that has one such row
                        // loses its highlight and colour. Delete(false) then removes the control
                        // and keeps its text.
                        if (titles.Count == 1 && titles[0] == typeStr && dataRows.Count() == 1)
                        {
                            alterRange.HighlightColorIndex = WdColorIndex.wdAuto;
                            alterRange.Font.ColorIndex = WdColorIndex.wdAuto;
                            contentControlDict[contentId].Delete(false);
                        }
                        else if (dataRows.Count() == 1)
                        {
                            // Otherwise the type is removed from the comma list. For example,
                            // "A,B" without A becomes "B" through "A,", and without B becomes "A"
                            // through ",B".
                            if (contentControlDict[contentId].Title.IndexOf(typeStr) == 0)
                            {
                                contentControlDict[contentId].Title = contentControlDict[contentId].Title.Replace(typeStr + ',', "");
                            }
                            else
                            {
                                contentControlDict[contentId].Title = contentControlDict[contentId].Title.Replace(',' + typeStr, "");
                            }
                        }
                        ((DataRowView)dgvSymbol.Rows[rowNum].DataBoundItem).Delete();
                        // Deleting the row shifts the later rows up, so the index is stepped back to avoid
                        // skipping the next row.
                        i--;
                    }
                }
                // Reattached here, once the deletions are done.
                this.dgvSymbol.SelectionChanged += new EventHandler(dgvSymbol_SelectionChanged);
                charsPane.SelectAlterRange(begin, end, alterRange);
                // The edited XML replaces the stored review tree, so a reload shows only the
                // results that remain.
                Utility.SaveReviewTreeToDocx(_document, root.OwnerDocument.OuterXml, _nameSpace);
                BaseClass.GetPositionForShowing(_pluginApplication.CesApplication.Application.ActiveDocument, _document.Application.Selection);
                // The buttons are disabled because the rows that were ticked are gone.
                btnModify.Enabled = false;
                btnReset.Enabled = false;
                btnLocalIgnore.Enabled = false;
                dgvSymbol.ReadOnly = true;
                dgvSymbol.ClearSelection();
                wordState.InitState();
                ShowResultMessage(typeClass.Count.ToString(), false);
                // num counts the rewritten rows; a clear run logs 0.
                Logger.LogAppInfo("修改了" + num + "项");
            }
            catch (Exception ex)
            {
                dgvSymbol.ReadOnly = true;
                // The loop above may have left the handler detached.
                this.dgvSymbol.SelectionChanged -= new EventHandler(dgvSymbol_SelectionChanged);
                this.dgvSymbol.SelectionChanged += new EventHandler(dgvSymbol_SelectionChanged);
                // wordState is null when the failure came before it was created, so there is no
                // state to restore.
                if (wordState != null)
                {
                    wordState.InitState();
                }
                // An error whose message contains "已被删除" gets a message asking to reopen the list;
                // any other error is only logged.
                if (ex.Message.Contains("已被删除"))
                {
                    MessageBoxEx.Show("审校标记已删除，可重新打开勘误表。");
                }
                else
                {
                    Logger.LogException(ex);
                }
            }
        }
        // 批量清除
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Clear path: typeStr stays null and each row's own type is used to find the XML node
            // and the title.
            this.ModifyOrClear(false);
        }
        // 显示单条记录
        private void dgvSymbol_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Header clicks have RowIndex -1 and are ignored.
                if (e.RowIndex < 0)
                {
                    return;
                }
                // The row comes from CurrentRow, which the grid has already moved to the clicked
                // row.
                int rowIndex = dgvSymbol.CurrentRow.Index;
                dgvSymbol.Rows[rowIndex].Selected = true;
                // While MouseAndKeyEvent.Down reports a held key, DataGridViewMultSelected handles
                // the ticks for a multi-row selection.
                if (MouseAndKeyEvent.Down())
                {
                    DataGridViewMultSelected dataGridViewMult = new DataGridViewMultSelected(dgvSymbol);
                    dataGridViewMult.SelectMultRows();
                }
                else if (e.ColumnIndex == 0)
                {
                    if (Convert.ToBoolean(dgvSymbol.Rows[rowIndex].Cells[0].Value))
                    {
                        dgvSymbol.Rows[rowIndex].Cells[0].Value = false;
                    }
                    else
                    {
                        dgvSymbol.Rows[rowIndex].Cells[0].Value = true;
                    }
                }
                else
                {
                    // Any other column unticks every row and ticks only the clicked one, so the
                    // header tick is cleared.
                    for (int j = 0; j < dgvSymbol.RowCount; j++)
                    {
                        dgvSymbol.Rows[j].Cells[0].Value = false;
                    }
                    dgvSymbol.Rows[rowIndex].Cells[0].Value = true;
                    cbHeader._checked = false;
                }

                string strSelect = "";
                // TypeSelect runs after the ticks change so typeStr and the buttons match them.
                int checkNum = TypeSelect(ref strSelect);
                if (typeClass.All(t => StringDefinition.formatSubject.Any(f => f == t)))
                {
                    ShowResultMessage(dgvSymbol.Rows[rowIndex].Cells["Rule"].Value.ToString(), true);
                }
                else
                {
                    ShowResultMessage(typeClass.Count.ToString(), false);
                }
                // The header tick is set only when every visible row is ticked. For example, 5
                // ticks out of 5 rows sets it, and 4 out of 5 clears it.
                if (checkNum == dgvSymbol.Rows.Count)
                {
                    cbHeader._checked = true;
                }
                else
                {
                    cbHeader._checked = false;
                }
                charsPane.ActiveContent(dgvSymbol, contentControlDict, rowIndex);
                // Column 0 with row -1 is the header cell, repainted so its check box shows the
                // new _checked value.
                dgvSymbol.InvalidateCell(0, -1);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        private void dgvSymbol_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The number is rewritten from the row index when it differs, so it follows removals
            // and filtering; an unchanged value is not set again, which would repaint endlessly.
            if (!Equals(dgvSymbol.Rows[e.RowIndex].Cells["Id"].Value, e.RowIndex + 1))
                dgvSymbol.Rows[e.RowIndex].Cells["Id"].Value = e.RowIndex + 1;
        }

        // 取得选中类型
        private int TypeSelect(ref string strSelect)
        {
            try
            {
                int num = 0;
                // Outside WPS, having no selected rows disables everything; in either host a null
                // CurrentCell does too.
                if (!WordProccess.IsWPSApplication(_pluginApplication.CesApplication.Application) && dgvSymbol.SelectedRows.Count == 0 || (dgvSymbol.CurrentCell == null))
                {
                    btnModify.Enabled = false;
                    btnReset.Enabled = false;
                    btnLocalIgnore.Enabled = false;
                    return num;
                }
                HashSet<string> temSet = new HashSet<string>();
                for (int i = 0; i < dgvSymbol.RowCount; i++)
                {
                    // A tick is the value of column 0, the check column inserted by the Load
                    // handler.
                    if (Convert.ToBoolean(dgvSymbol.Rows[i].Cells[0].Value))
                    {
                        temSet.Add(dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString());
                        num++;
                        // For example, a ticked row numbered 3 with Revisability false adds
                        // "【第3条】" plus its content and a line break.
                        if (!Convert.ToBoolean(dgvSymbol.Rows[i].Cells["Revisability"].Value))
                        {
                            strSelect = strSelect + string.Format("【第{0}条】{1}\n", dgvSymbol.Rows[i].Cells["Id"].Value, dgvSymbol.Rows[i].Cells["Content"].Value);
                        }
                    }
                }
                // A mixed selection gets the fixed text "多种类别", which btnModify_Click treats as
                // unsupported.
                if (temSet.Count == 0)
                    typeStr = string.Empty;
                else if (1 == temSet.Count)
                    typeStr = temSet.First();
                else
                    typeStr = "多种类别";
                if (string.IsNullOrEmpty(typeStr) || num == 0)
                {
                    btnModify.Enabled = false;
                    btnReset.Enabled = false;
                    btnLocalIgnore.Enabled = false;
                    return num;
                }
                else
                {
                    // Modify is offered only for a type listed in modifyList; clear and ignore are
                    // enabled for any ticked selection.
                    if (modifyList.Contains(typeStr))
                    {
                        btnModify.Enabled = true;
                    }
                    else
                    {
                        btnModify.Enabled = false;
                    }
                    btnReset.Enabled = true;
                    btnLocalIgnore.Enabled = true;
                    return num;
                }
            }
            catch (Exception ex)
            {
                // On any error all three buttons are disabled and 0 is returned, so callers treat
                // it as no selection.
                btnModify.Enabled = false;
                btnReset.Enabled = false;
                btnLocalIgnore.Enabled = false;
                Logger.LogException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Saves the pane dock, size and four column widths as one string under the pane type key.
        /// </summary>
        private void SaveAdaptationColumnWidth()
        {
            if (_pluginApplication == null)
            {
                return;
            }
            Microsoft.Office.Tools.CustomTaskPane ctp = _pluginApplication.CesApplication.PaneOpened();
            if (ctp == null || dgvSymbol == null)
            {
                return;
            }
            string dockPosition = ctp.DockPosition.ToString();
            string width = ctp.Width.ToString();
            string height = ctp.Height.ToString();
            // The format is
            // "DockPosition:…;Width:450;Height:755;InspectType:120;Content:217;Lookup:…;Context:…"
            // with the live values.
            string sValue = string.Format("DockPosition:{0};Width:{1};Height:{2};InspectType:{3};Content:{4};Lookup:{5};Context:{6}",
                                          dockPosition, width, height, dgvSymbol.Columns["InspectType"].Width, dgvSymbol.Columns["Content"].Width, dgvSymbol.Columns["Lookup"].Width, dgvSymbol.Columns["Context"].Width);
            FileSetting.SetSystemSetting(_type + "Pane", sValue);
        }
        /// <summary>
        /// Restores the four saved column widths; a missing or non-numeric value leaves that column
        /// at its designer width.
        /// </summary>
        private void AdaptationColumnWidth()
        {
            
            int columnWidth = 0;
            string columnName = "InspectType";
            string value = ReviewCommonLogic.GetPaneWidthValue(_type, columnName, true);
            if (int.TryParse(value, out columnWidth))
            {
                dgvSymbol.Columns[columnName].Width = columnWidth;                

            }
            columnName = "Content";
            value = ReviewCommonLogic.GetPaneWidthValue(_type, columnName, true);
            if (int.TryParse(value, out columnWidth))
            {
                dgvSymbol.Columns[columnName].Width = columnWidth;
            }

            columnName = "Lookup";
            value = ReviewCommonLogic.GetPaneWidthValue(_type, columnName, true);
            if (int.TryParse(value, out columnWidth))
            {
                dgvSymbol.Columns[columnName].Width = columnWidth;
            }

            columnName = "Context";
            value = ReviewCommonLogic.GetPaneWidthValue(_type, columnName, true);
            if (int.TryParse(value, out columnWidth))
            {
                dgvSymbol.Columns[columnName].Width = columnWidth;
            }
        }

        /// <summary>
        /// Measures the scale, adds the tick column with its header check box at index 0, restores
        /// the saved widths and the last position, and only then starts saving width changes.
        /// </summary>
        private void CorrigendumCtrl_Load(object sender, EventArgs e)
        {
            int index = 0;
            this._scaleY = FormHandle.ScaleY(this);
            // The header height is multiplied by the measured scale, for example 30 becomes 37 at
            // a scale of 1.25.
            this.dgvSymbol.ColumnHeadersHeight = (int)(this.dgvSymbol.ColumnHeadersHeight * _scaleY);
            DataGridViewCheckBoxColumn cbColumn = new DataGridViewCheckBoxColumn();
            cbHeader = new DatagridViewCheckBoxHeaderCell();
            cbColumn.HeaderCell = cbHeader;
            cbColumn.Width = 30;
            cbColumn.MinimumWidth = 30;
            cbColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // A scaling up to 120 uses the standard check box style; higher values use the flat
            // style.
            float scale = PaneCommon.GetScaling();
            //修复不同屏幕设置面板错位的问题
            if (scale <= 120.0f)
            {
                cbColumn.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            }
            else
            {
                cbColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            }

            cbHeader.OnCheckBoxClicked +=
               new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
            // Inserted at index 0, so every Cells[0] in this class is the tick cell and the
            // designer columns move up by one index.
            dgvSymbol.Columns.Insert(index, cbColumn);
            this.AdaptationColumnWidth();
            //显示左下角结果
            this.ShowResultMessage(typeClass.Count.ToString(), false);
            //清除选择中的行
            dgvSymbol.AutoGenerateColumns = false;
            dgvSymbol.ClearSelection();
            // Reselects the position recorded by ContentControlOnEnter; this needs the tick column
            // to exist.
            LocateOperation();
            // Attached last so the width restore above does not trigger saves.
            this.dgvSymbol.ColumnWidthChanged += new DataGridViewColumnEventHandler(dgvSymbol_ColumnWidthChanged);
        }
        /// <summary>
        /// Header check handler: true ticks every row and enables modify only for a single type in
        /// modifyList; false unticks all rows and disables every button.
        /// </summary>
        private void cbHeader_OnCheckBoxClicked(bool state)
        {
            if (dgvSymbol.Rows.Count == 0)
            {
                btnModify.Enabled = false;
                btnReset.Enabled = false;
                btnLocalIgnore.Enabled = false;
                return;
            }
            if (state)
            {
                HashSet<string> temSet = new HashSet<string>();
                if (dgvSymbol.Rows.Count == 0)
                {
                    btnModify.Enabled = false;
                    btnReset.Enabled = false;
                    btnLocalIgnore.Enabled = false;
                    return;
                }
                // Types of all rows are collected while ticking, to decide whether a batch modify
                // is possible.
                for (int i = 0; i < dgvSymbol.Rows.Count; i++)
                {
                    dgvSymbol.Rows[0].Selected = true;
                    temSet.Add(dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString());
                    DataGridViewCheckBoxCell checkBoxCell = (DataGridViewCheckBoxCell)dgvSymbol.Rows[i].Cells[0];
                    if (!Convert.ToBoolean(checkBoxCell.Value))
                    {
                        checkBoxCell.Value = true;
                    }
                }

                if (1 == temSet.Count && modifyList.Contains(temSet.First()))
                {
                    btnModify.Enabled = true;
                }
                else
                {
                    btnModify.Enabled = false;
                }
                btnReset.Enabled = true;
                btnLocalIgnore.Enabled = true;
            }
            else
            {
                // Untick sets every row's cell to the false state.
                dgvSymbol.Rows.OfType<DataGridViewRow>().ToList().ForEach(t => t.Cells[0].Value = state);
                btnModify.Enabled = false;
                btnReset.Enabled = false;
                btnLocalIgnore.Enabled = false;
            }
            // Commits the pending tick edits so EditedFormattedValue and Value agree.
            dgvSymbol.EndEdit();
        }

        #region 定位上次操作
        /// <summary>
        /// Reads the two IDs saved for this pane type and selects the first row, from the bottom,
        /// whose ContentId matches either one, along with its mark.
        /// </summary>
        private void LocateOperation()
        {
            string ischeckContentID = string.Empty;
            string haveCheckContentID = string.Empty;
            Utility.ReadOperationRecord(_document, _type, ref ischeckContentID, ref haveCheckContentID);
            // With nothing recorded, the method returns before row heights are scaled or focus is
            // set.
            if (string.IsNullOrEmpty(ischeckContentID) && string.IsNullOrEmpty(haveCheckContentID))
            {
                return;
            }
            int rowCount = dgvSymbol.RowCount;
            // Row heights are scaled to the measured DPI.
            for (int i = rowCount - 1; i >= 0; i--)
            {
                DataGridViewRow row = dgvSymbol.Rows[i];
                row.Height = (int)(dgvSymbol.RowTemplate.Height * _scaleY);
            }
            // Scans from the last row up; the first ID is tested before the second on each row,
            // and the first hit ends the scan.
            for (int j = rowCount - 1; j >= 0; j--)
            {
                DataGridViewRow row = dgvSymbol.Rows[j];
                if (row.Cells["ContentId"].Value.ToString().Equals(ischeckContentID)
                    && contentControlDict.ContainsKey(ischeckContentID))
                {
                    contentControlDict[ischeckContentID].Range.Select();
                    //应该将“已选中的结果”定位到可见范围内。之前在此处用for循环皴集合break导致显示问题。
                    //此处定位需要关注此处一个方法即可 dgvSymbol.FirstDisplayedScrollingRowIndex
                    ReviewCommonLogic.SetFirstDisplayedScrollingRowIndex(dgvSymbol, j);
                    dgvSymbol.Rows[j].Selected = true;
                    dgvSymbol.Rows[j].Cells[0].Value = true;
                    break;
                }
                if (row.Cells["ContentId"].Value.ToString().Equals(haveCheckContentID)
                    && contentControlDict.ContainsKey(haveCheckContentID))
                {
                    contentControlDict[haveCheckContentID].Range.Select();
                    ReviewCommonLogic.SetFirstDisplayedScrollingRowIndex(dgvSymbol, j);
                    dgvSymbol.Rows[j].Selected = true;
                    dgvSymbol.Rows[j].Cells[0].Value = true;
                    break;
                }
            }
            dgvSymbol.Focus();
        }
        #endregion

        /// <summary>
        /// Runs the ignore worker under a modal progress form, then removes from the grid every row
        /// whose content was ignored.
        /// </summary>
        private void Ignore(string mode)
        {
            try
            {
                System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
                backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);

                ProcessForm form = new ProcessForm(backgroundWorker);
                form.SetButtonVisible(false);
                form.Text = "执行中......";
                form.FormTitle = "执行中......";

                backgroundWorker.RunWorkerAsync(mode);
                // ShowDialog blocks this handler until the progress form closes, so the rows are
                // removed only after the worker has run.
                form.ShowDialog();

                form.Close();
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            try
            {
                // Rows are matched by content alone, so unticked rows with the same text are
                // removed too, in line with ignoring that content for all types.
                for (int i = 0; i < dgvSymbol.Rows.Count; i++)
                {
                    string content = dgvSymbol.Rows[i].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                    if (ignoreTitle.Contains(content))
                    {
                        ((DataRowView)dgvSymbol.Rows[i].DataBoundItem).Delete();
                        //在删除行之后对循环数减一以便误差控制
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
        /// <summary>
        /// 本机忽略按钮
        /// </summary>
        private void btnLocalIgnore_Click(object sender, EventArgs e)
        {
            Logger.LogAppInfo(string.Format("start ignore time: {0}", DateTime.Now));
            this.Ignore("localIgnore");
            Logger.LogAppInfo(string.Format("end ignore time: {0}", DateTime.Now));
        }
        /// <summary>
        /// Runs on the worker thread. It unprotects the document, saves Word's state, ignores the
        /// content of each ticked row, removes its marks by one of two methods, reports progress
        /// and finally restores state and protection.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            string mode = e.Argument as string;          
            //关闭文档内容控件的保护
            WordProtect wordprotect = new WordProtect(_document);
            // Content control protection is lifted for the deletions and put back in the finally
            // block.
            wordprotect.UnProtect();

            //记录相关设置
            WordState wordState = new WordState(_document.Application);
            wordState.SaveInitState();
            wordState.FinalState();

            //提取审校tree的xml内容
            XmlNode reviewRoot = Utility.LoadReviewCustomTree(_document, false);
            string prefix = "a";       //命名空间的前缀必须和customUI标签保持一致
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(reviewRoot.OwnerDocument.NameTable);
            nsmgr.AddNamespace(prefix, _nameSpace);

            #region 进度条
            var pValue = 0;
            int progressValue = 0;

            // Reports only when the value rose by at least 1 since the last report, so repeated
            // values are not sent.
            Action progressAction = () =>
            {
                if (worker != null && pValue >= progressValue + 1)
                {
                    progressValue = pValue;
                    worker.ReportProgress(pValue);
                }
            };
            pValue = 15;
            progressAction();
            #endregion

            // Ticked rows are gathered first, with EditedFormattedValue as in ModifyOrClear, so
            // the loop below works on a fixed list.
            List<DataGridViewRow> checkRows = new List<DataGridViewRow>();
            //循环遍历取到选中行
            for (int i = 0; i < dgvSymbol.RowCount; i++)
            {
                var ischeckBox = dgvSymbol.Rows[i].Cells[0].EditedFormattedValue.ToString();
                if (String.Equals(ischeckBox, "true", StringComparison.CurrentCultureIgnoreCase))
                {
                    checkRows.Add(dgvSymbol.Rows[i]);
                }
            }

            try
            {
                pValue = 30;
                progressAction();
                HashSet<string> hashRange = new HashSet<string>();
                for (int i = 0, n = checkRows.Count; i < n; i++)
                {
                    //获取title
                    var inspectType = checkRows[i].Cells["InspectType"].Value.ToString();
                    if (inspectType.Contains('('))
                    {
                        inspectType = inspectType.Substring(0, inspectType.IndexOf('('));
                    }
                    //取value
                    var content = checkRows[i].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                    // hashRange collects the ignored texts; it replaces ignoreTitle only if the
                    // loop completes.
                    hashRange.Add(content);
                    //设置需忽略的项
                    IgnoreClass.SetReviewIgnoreAllType(inspectType, content);


                    //如果删除的次数大于300 应该使用使用该种方式删除 单独重写删除，
                    //因为项目存在删除时导致券内卡死且delete方法不能解决，
                    //如果采取直接修改XML数据方式，改完会导致范围内的待后续修改内容将丢失，故采取元数据修改
                    //使用xpath寻找指定节点
                    string xpath = string.Format(".//{0}:{1}[@{2}={3} and @{4}={5}]", prefix, "Review", "inspectType", XPathLiteral(inspectType), "content", XPathLiteral(content));
                    // 添加try catch 解决因XPath 表达式内容可能导致xpath语法错误问题。
                    try
                    {
                        //此处获取节点集合
                        XmlNodeList nodeList = reviewRoot.SelectNodes(xpath, nsmgr);

                        // More than 300 matching nodes switch to the XML-based deletion; fewer use
                        // deletion through the Word object model.
                        if (nodeList.Count > 300)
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
                        // When the XPath can't be evaluated, the Word object model path is used.
                        Utility.DeleteControlByVSTO(inspectType, content, _document, worker, _nameSpace);
                    }

                    // Maps progress onto 30–100 with integer division. For example, with 4 rows
                    // the first step gives 1*70/4+30 = 47 and the last gives 100.
                    pValue = ((i + 1) * 70 / checkRows.Count) + 30;
                    progressAction();
                }

                ignoreTitle = hashRange;
                pValue = 100;
                progressAction();
            }
            catch (Exception ex)
            {
                // Failures inside the loop show a warning with this control as owner and are
                // logged, and the finally block still runs.
                MessageBoxEx.Show(this, "忽略处理失败，重新打开界面进行处理。", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.LogException(ex);
            }
            finally
            {
                //重新获取文档，解决文档处理过程关闭后的异常问题
                wordprotect.SetDocument(_pluginApplication.CesApplication.Application.ActiveDocument);

                wordState.InitState();

                wordprotect.Protect();
            }

        }
        /// <summary>
        /// Shows errors that escaped DoWork, such as those raised before its try block.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBoxEx.Show(e.Error.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
            }
        }

        // 勘误表与错误类型关联
        private void ShowDifferentType(string selectStr)
        {
            try
            {
                this.dgvSymbol.SelectionChanged -= new EventHandler(dgvSymbol_SelectionChanged);
                var b = true;
                string temStr = string.Empty;
                // Unlike PanelRefresh, this filter uses equality, so a type value with a suffix
                // does not match.
                foreach (var str in typeClass)
                {
                    if (b)
                    {
                        temStr = string.Format("InspectType = '{0}'", str);
                    }
                    else
                    {
                        var s = string.Format(" or InspectType = '{0}'", str);
                        temStr += s;
                    }
                    b = false;
                }
                // The type terms are wrapped in parentheses after the prefix. For example, the
                // Suspicious prefix gives "InspectCategory not in ('正确') and (InspectType = 'A' or
                // InspectType = 'B')".
                var f = string.Format("({0})", temStr);
                selectStr += f;
                var dataView = this.dtMode.DefaultView;
                dataView.RowFilter = selectStr;
                dgvSymbol.DataSource = dataView;
                dgvSymbol.ClearSelection();
                cbHeader._checked = false;
                ShowResultMessage(typeClass.Count.ToString(), false);
                btnModify.Enabled = false;
                btnReset.Enabled = false;
                btnLocalIgnore.Enabled = false;
                this.dgvSymbol.SelectionChanged += new EventHandler(dgvSymbol_SelectionChanged);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Toggles the Suspicious check mark; only when it ends checked is All cleared and the
        /// correct category filtered out. Unchecking leaves the current filter.
        /// </summary>
        private void Suspicious_Click(object sender, EventArgs e)
        {
            if (!Suspicious.Checked)
            {
                Suspicious.Checked = true;
            }
            else
            {
                Suspicious.Checked = false;
            }
            if (Suspicious.Checked)
            {
                All.Checked = false;
                var str = string.Format("InspectCategory not in ('{0}') and", inspectTypes[2]);
                ShowDifferentType(str);
            }
        }
        /// <summary>
        /// Toggles All; when it ends checked, Suspicious is cleared and only the type filter stays,
        /// so correct rows show again.
        /// </summary>
        private void All_Click(object sender, EventArgs e)
        {
            if (!All.Checked)
            {
                All.Checked = true;
            }
            else
            {
                All.Checked = false;
            }
            if (All.Checked)
            {
                Suspicious.Checked = false;
                ShowDifferentType(string.Empty);
            }
        }

        /// <summary>
        /// Re-enables the same-result entry on every open; the mouse-enter check may disable it
        /// again.
        /// </summary>
        private void typeMenu_Opened(object sender, EventArgs e)
        {
            CheckSameData.Enabled = true;
            CheckSameData.AutoToolTip = false;
            CheckSameData.ToolTipText = string.Empty;
        }

        // <!批量选中相同数据
        private void CheckSameData_MouseEnter(object sender, EventArgs e)
        {
            string source = string.Empty;
            string content = string.Empty;
            string suggestion = string.Empty;
            for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
            {
                if (Convert.ToBoolean(dgvSymbol.Rows[i].Cells[0].Value))
                {
                    var newSource = dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString();
                    var newContent = dgvSymbol.Rows[i].Cells["Content"].Value.ToString();
                    var newSuggestion = dgvSymbol.Rows[i].Cells["Lookup"].Value.ToString();
                    if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(content) && string.IsNullOrEmpty(suggestion))
                    {
                        source = newSource;
                        content = newContent;
                        suggestion = newSuggestion;
                    }
                    else if (!source.Equals(newSource) || !content.Equals(newContent) || !suggestion.Equals(newSuggestion))
                    {
                        CheckSameData.Enabled = false;
                        CheckSameData.AutoToolTip = true;
                        CheckSameData.ToolTipText = "已选结果不相同，无法批量选中。";
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Takes the first ticked row's type, content and suggestion and ticks every row with the
        /// same three values; with no tick, all three are empty strings.
        /// </summary>
        private void CheckSameData_Click(object sender, EventArgs e)
        {
            string source = string.Empty;
            string content = string.Empty;
            string suggestion = string.Empty;
            for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
            {
                if (Convert.ToBoolean(dgvSymbol.Rows[i].Cells[0].Value))
                {
                    source = dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString();
                    content = dgvSymbol.Rows[i].Cells["Content"].Value.ToString();
                    suggestion = dgvSymbol.Rows[i].Cells["Lookup"].Value.ToString();
                    break;
                }
            }

            int lastNum = -1;
            // Scanning bottom-up leaves lastNum at the topmost match, which is scrolled to,
            // selected and activated in Word.
            for (int n = dgvSymbol.RowCount - 1; n >= 0; n--)
            {
                var newSource = dgvSymbol.Rows[n].Cells["InspectType"].Value.ToString();
                var newContent = dgvSymbol.Rows[n].Cells["Content"].Value.ToString();
                var newSuggestion = dgvSymbol.Rows[n].Cells["Lookup"].Value.ToString();
                if (source.Equals(newSource) && content.Equals(newContent) && suggestion.Equals(newSuggestion))
                {
                    // Matched rows are deselected while ticked, so only the topmost match ends up
                    // selected.
                    dgvSymbol.Rows[n].Selected = false;
                    dgvSymbol.Rows[n].Cells[0].Value = true;
                    lastNum = n;
                }
            }
            if (-1 != lastNum)
            {
                ReviewCommonLogic.SetFirstDisplayedScrollingRowIndex(dgvSymbol, lastNum);
                dgvSymbol.Rows[lastNum].Selected = true;
                charsPane.ActiveContent(dgvSymbol, contentControlDict, lastNum);
            }
        }
        // 批量选中相同数据!>
        // 导出报告
        private void btnExport_Click(object sender, EventArgs e)
        {
            // 通过word 文档名设置导出报告名
            string defaultPath = Path.GetDirectoryName(_document.FullName);
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = ".csv";
            saveFileDialog1.Filter = "csv文件(*.csv)|*.csv";
            saveFileDialog1.InitialDirectory = defaultPath;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileName = saveFileDialog1.FileName;
                if (string.IsNullOrEmpty(fileName))
                {
                    MessageBoxEx.Show("文件路径不能为空。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false); return;
                }
                //创建文件
                try
                {
                    Logger.LogAppInfo("导出报告开始");
                    // The selection is saved because page and line lookups move it; it is
                    // reselected after the file is closed.
                    Range currentRange = _pluginApplication.CesApplication.Application.Selection.Range;
                    var haveOverLimit = false;
                    var hasRealityPage = PaneCommon.HasRealityPage(_document);
                    // An existing file is deleted first, so OpenOrCreate always starts from an
                    // empty file.
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    using (FileStream fs = File.Open(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            if (hasRealityPage)
                            {
                                sw.WriteLine("错误类别,结果,建议内容,顺序页码,实际页码,详细信息");
                            }
                            else
                            {
                                sw.WriteLine("错误类别,结果,建议内容,顺序页码,详细信息");
                            }
                            // The button is disabled during the export and re-enabled, with its
                            // text reset, once all rows are written.
                            btnExport.Enabled = false;
                            Dictionary<int, int> lineDict = new Dictionary<int, int>();
                            List<DataGridViewRow> dataRows = new List<DataGridViewRow>();
                            List<Range> rangeList = new List<Range>();
                            if (_pageRangedict.Count != 0)
                            { _pageRangedict.Clear(); }
                            this.GetExportRow(ref dataRows, ref rangeList);
                            // When the page map fails it is cleared, and AddContent then writes an
                            // empty page number with whatever line is found.
                            if (!PaneCommon.PageRangeDict(this._document, rangeList, ref lineDict, ref _pageRangedict, ref btnExport, hasRealityPage))
                            {
                                Logger.LogAppInfo("生成页码字符范围字典失败");
                                _pageRangedict.Clear();
                            }
                            //页数多长
                            haveOverLimit = (rangeList.Count < StringDefinition.ExportLimit) ? false : true;
                            for (int i = 0, n = dataRows.Count; i < n; i++)
                            {
                                //导出报告
                                this.AddContent(sw, dataRows[i], lineDict, i, hasRealityPage);
                            }
                            btnExport.Text = "导出报告";
                            btnExport.Enabled = true;
                            btnExport.Update();
                        }
                    }
                    currentRange.Select();
                    Logger.LogAppInfo("导出报告结束");
                    string message = "报告导出成功。";
                    if (haveOverLimit)
                    {
                        message = "审校结果过多无法导出全部行号信息，如有需要可通过勾选的方式进行分批导出。";
                    }
                    MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                }
                catch (Exception exception)
                {
                    Logger.LogException(exception);
                    MessageBoxEx.Show("结果导出失败，请关闭文档重试。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                }
            }

        }

        /// <summary>
        /// Fills checkRows with the ticked rows, or with all rows when the header is ticked or
        /// nothing is ticked, and adds each live control range to rangeList for the page lookup.
        /// </summary>
        private void GetExportRow(ref List<DataGridViewRow> checkRows, ref List<Range> rangeList)
        {
            if (!cbHeader._checked)
            {
                for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
                {
                    if (Convert.ToBoolean(dgvSymbol.Rows[i].Cells[0].Value))
                    {
                        checkRows.Add(dgvSymbol.Rows[i]);
                        var contentId = dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString();
                        if (contentControlDict.ContainsKey(contentId) && null != contentControlDict[contentId] && null != contentControlDict[contentId].Range)
                        {
                            rangeList.Add(contentControlDict[contentId].Range);
                        }
                    }

                }
            }
            // Runs after the ticked pass, so an empty selection falls back to exporting the whole
            // visible grid.
            if (cbHeader._checked || checkRows.Count == 0)
            {
                for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
                {
                    checkRows.Add(dgvSymbol.Rows[i]);
                    var contentId = dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString();
                    if (contentControlDict.ContainsKey(contentId) && null != contentControlDict[contentId] && null != contentControlDict[contentId].Range)
                    {
                        rangeList.Add(contentControlDict[contentId].Range);
                    }
                }
            }
        }
        /// <summary>
        /// Writes one CSV line: type, content, suggestion, order page and line, optional actual
        /// page and line, and detail; rows of the two detail checks in the correct category are
        /// skipped.
        /// </summary>
        private void AddContent(StreamWriter streamWriter, DataGridViewRow row, Dictionary<int, int> lineDict, int i, bool hasRealityPage)
        {
            string[] detailPage = new string[] { "千分位检查", "连接符号检查" };
            string checkCategory = row.Cells["InspectCategory"].Value.ToString();
            string checkTitle = row.Cells["InspectType"].Value.ToString();
            StringBuilder videoString = new StringBuilder();
            if ((checkTitle == detailPage[0] || checkTitle == detailPage[1]) && checkCategory.Contains(inspectTypes[2]))
            {
                return;
            }
            videoString.Append(checkTitle);
            videoString.Append(",");
            // For the connector check, content holding "-" is written with a leading space.
            if (checkTitle == detailPage[1] && row.Cells["Content"].Value.ToString().Contains("-"))
            {
                videoString.Append(BaseClass.CsvString(" " + row.Cells["Content"].Value));
            }
            else
            {
                videoString.Append(BaseClass.CsvString(row.Cells["Content"].Value.ToString()));
            }
            videoString.Append(",");
            videoString.Append(BaseClass.CsvString(row.Cells["Lookup"].Value.ToString()));
            videoString.Append(",");
            var contentId = row.Cells["ContentId"].Value.ToString();
            // A row whose control is missing, or has a null range, gets "第0页第0行" in each page
            // column.
            if (contentControlDict.ContainsKey(contentId))
            {
                if (null == contentControlDict[contentId] || null == contentControlDict[contentId].Range)
                {
                    videoString.Append("第0页第0行");
                    if (hasRealityPage)
                    {
                        videoString.Append(",");
                        videoString.Append("第0页第0行");
                    }
                }
                else
                {
                    string page = "";
                    string realityPage = "";
                    // Order and actual page maps are projected from _pageRangedict and searched
                    // with the control's range start.
                    Dictionary<int, int> orderdict = _pageRangedict.ToDictionary(k => k.Key, v => v.Value.orderPage);
                    Dictionary<int, int> reality = _pageRangedict.ToDictionary(k => k.Key, v => v.Value.realityPage);
                    if (orderdict.Count != 0)
                    {
                        page = Convert.ToString(PaneCommon.GetContentPage(orderdict, contentControlDict[contentId].Range.Start));
                    }
                    if (orderdict.Count != 0)
                    {
                        realityPage = Convert.ToString(PaneCommon.GetContentPage(reality, contentControlDict[contentId].Range.Start));
                    }
                    int lineNum = 0;

                    // The line number comes from lineDict keyed by the exact range start; without
                    // an entry it stays 0.
                    if (lineDict.ContainsKey(contentControlDict[contentId].Range.Start))
                    {
                        lineNum = Convert.ToInt32(lineDict[contentControlDict[contentId].Range.Start]);
                    }
                    //脚注、尾注
                    if (row.Cells["Content"].Value.ToString().Contains("【脚注/尾注】"))
                    {
                        //脚注、尾注，导出范围区域为NONE,实际页面为MISSING
                        page = contentControlDict[contentId].Range.get_Information(WdInformation.wdActiveEndPageNumber).ToString();
                        if (hasRealityPage)
                        {
                            realityPage = contentControlDict[contentId].Range.get_Information(WdInformation.wdActiveEndAdjustedPageNumber).ToString();
                        }
                    }
                    videoString.Append(string.Format("第{0}页第{1}行", page, lineNum));
                    if (hasRealityPage)
                    {
                        videoString.Append(",");
                        videoString.Append(string.Format("第{0}页第{1}行", realityPage, lineNum));
                    }
                }
            }
            else
            {
                videoString.Append("第0页第0行");
                if (hasRealityPage)
                {
                    videoString.Append(",");
                    videoString.Append("第0页第0行");
                }
            }

            videoString.Append(",");
            videoString.Append(BaseClass.CsvString(row.Cells["Context"].Value.ToString()));
            streamWriter.WriteLine(videoString.ToString());
        }


        /// <summary>
        /// Keyboard selection is handled by DataGridViewMultSelected; a returned index other than
        /// -1 selects that row's mark in Word.
        /// </summary>
        private void dgvSymbol_KeyUp(object sender, KeyEventArgs e)
        {
            var num = -1;
            DataGridViewMultSelected dataGridViewMult = new DataGridViewMultSelected(dgvSymbol, cbHeader);
            num = dataGridViewMult.KeysSelected(e);
            if (num != -1)
            {
                charsPane.ActiveContent(dgvSymbol, contentControlDict, num);
            }
        }
        /// <summary>
        /// 误报反馈
        /// </summary>
        private void btnFeedback_Click(object sender, EventArgs e)
        {
            try
            {
                JArray jArray = new JArray();
                for (int i = 0, n = dgvSymbol.RowCount; i < n; i++)
                {
                    if (Convert.ToBoolean(dgvSymbol.Rows[i].Cells[0].Value))
                    {
                        //取value
                        var content = dgvSymbol.Rows[i].Cells["Content"].Value.ToString().Replace("【脚注/尾注】", "");
                        var inspectType = dgvSymbol.Rows[i].Cells["InspectType"].Value.ToString();
                        if (inspectType.Contains('('))
                        {
                            inspectType = inspectType.Substring(0, inspectType.IndexOf('('));
                        }
                        // Content has the note marker removed and the type its "(…)" suffix, as in
                        // the other row handlers.
                        var lookup = dgvSymbol.Rows[i].Cells["Lookup"].Value.ToString();
                        // The detail text for the control is built by CharsPane from the row's
                        // ContentId.
                        var detail = charsPane.DetailString(dgvSymbol.Rows[i].Cells["ContentId"].Value.ToString(), contentControlDict);
                        //获取title
                        JObject jObject = new JObject(
                                new JProperty("id", 1),
                                new JProperty("problemDesc", content),
                                new JProperty("problemOpinion", lookup),
                                new JProperty("problemTypeId", "1"),
                                new JProperty("errorType", StringDefinition.typeDict[inspectType].ToString()),
                                new JProperty("detail", detail)
                            );
                        jArray.Add(jObject);
                    }
                }
                // With nothing ticked no request is sent.
                if (jArray.Count == 0)
                {
                    return;
                }

                //判断登录环境问题
                if (!LoginReview.JudgeHttpEnvironment())
                {
                    return;
                }

                // The address is built from the HttpHost value of the ReviewProperty settings.
                string urlAddress = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-word-provider/word/problem/addProblem";
                string str = Http.HttpPostRequest(urlAddress, jArray.ToString(), "login", 300000);

                if (!string.IsNullOrEmpty(str))
                {
                    Logger.LogAppInfo("误报反馈服务器返回参数：" + str);
                    var result = (Newtonsoft.Json.JsonConvert.DeserializeObject(str)) as Newtonsoft.Json.Linq.JToken;
                    var status = result["status"];
                    var res = status.ToString();
                    // A status of "0" means success; any other status logs the server message and
                    // asks the user to reopen the list.
                    if (res.Equals("0"))
                    {
                        MessageBoxEx.Show("误报反馈成功。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    }
                    else
                    {
                        Logger.LogAppInfo(result["message"].ToString());
                        MessageBoxEx.Show("数据保存状态失效，请关闭并重新打开勘误表。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                    }
                }
                else
                {
                    MessageBoxEx.Show("网络异常，请稍后重试。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        //单行result太长时，显示提示
        private void dgvSymbol_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Indexes below 5 cover the tick, number, id, type and rule columns, which get no
            // tooltip.
            if (e.ColumnIndex < 5 || e.RowIndex < 0 || dgvSymbol.Rows.Count <= 0)
            {
                return;
            }
            if (e.ColumnIndex == 7)
            {
                dgvSymbol.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = dgvSymbol.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
            else
            {
                var res = dgvSymbol.Rows[e.RowIndex].Cells["Source"].Value.ToString();
                dgvSymbol.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = string.IsNullOrEmpty(res) ? "" : res;
            }
        }
        /// <summary>
        /// Saves widths on every column resize, including drags by the user, and repaints the grid.
        /// </summary>
        private void dgvSymbol_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            this.SaveAdaptationColumnWidth();
            this.dgvSymbol.Refresh();
        }


        /// <summary>
        /// 漏报反馈
        /// </summary>
        private void btnMissRptFb_Click(object sender, EventArgs e)
        {
            Advice form = new Advice(_document,1);
            form.ShowDialog();

        }
    }
}
