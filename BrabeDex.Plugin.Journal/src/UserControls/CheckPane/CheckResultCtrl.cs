/*
 * Shows, in a two-column list, the result nodes that one check saved into the active Word
 * document's custom XML, and offers a button to run that check again. The constructor builds the
 * list and the button, pulls nodes through the virtual LoadItems, and sets IsAccessible from
 * whether any row was added. Subclasses either fix the check id or widen LoadItems. Load errors
 * are logged and leave the list short or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using Founder.Proofread.Log;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 体例检查结果窗格：列出文档中保存的该检查按钮（checkId）的结果（类型、内容）；IsAccessible表示有结果；
    /// “重新检查”再次执行该检查（上下文查重DupCheck再次查重）并刷新窗格
    /// </summary>
    public class CheckResultCtrl : UserControl
    {
        protected readonly IPluginApplication _application;
        protected readonly JournalPlugIn _plugin;
        /// <summary>
        /// Compared with each result node's checkId attribute and passed on when the check is
        /// rerun.
        /// </summary>
        protected readonly string _checkId;
        protected readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public CheckResultCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton, string checkId)
        {
            _application = application;
            _plugin = plugin;
            _checkId = checkId;
            _list.Columns.Add("类型", 120);
            _list.Columns.Add("内容", 360);
            Button refresh = new Button { Text = "重新检查", Dock = DockStyle.Top };
            refresh.Click += (s, e) =>
            {
                // DupCheck is rerun through OnClickDup. Any other id goes to OnClickStyle with
                // that id.
                if (_checkId == "DupCheck") new JournalReviewClass(_plugin).OnClickDup();
                else new JournalReviewClass(_plugin).OnClickStyle(_checkId, true);
            };
            Controls.Add(_list);
            Controls.Add(refresh);
            try
            {
                // Each node must carry inspectType and content attributes. A missing one throws,
                // the catch logs it, and no further rows are added.
                foreach (XmlNode node in LoadItems(application.CesApplication.Application.ActiveDocument))
                    _list.Items.Add(new ListViewItem(new[] { node.Attributes["inspectType"].Value, node.Attributes["content"].Value }));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            // With no rows IsAccessible is false. The message appears only when the pane was
            // opened from a toggle button.
            IsAccessible = _list.Items.Count > 0;
            if (!IsAccessible && isToggleBotton)
                MessageBoxEx.Show("当前文档没有该检查的结果。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
        }

        /// <summary>
        /// 该检查的错误结果（大纲检查还列出识别到的标题）
        /// </summary>
        protected virtual IEnumerable<XmlNode> LoadItems(Microsoft.Office.Interop.Word.Document document)
        {
            XmlNode tree = Utility.LoadDocCustomTree(document, StringDefinition.StyleNameSpace);
            // Keeps children whose checkId equals this pane's id. Only Review elements qualify,
            // except for OutLineCheck, where an element of any name with that checkId is kept.
            return tree.ChildNodes.Cast<XmlNode>().Where(n => n.Attributes["checkId"] != null && n.Attributes["checkId"].Value == _checkId
                && (n.LocalName == "Review" || _checkId == "OutLineCheck"));
        }
    }
}
