/*
 * One-click review pane that lists the OneClickCheck results and appends the nodes of two further
 * custom XML trees stored in the document.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 一键审校结果窗格：体例检查与字词符号、学术名词的结果
    /// </summary>
    public class OneClickCheckCtrl : CheckResultCtrl
    {
        public OneClickCheckCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton)
            : base(application, plugin, name, isToggleBotton, "OneClickCheck")
        {
        }

        protected override IEnumerable<XmlNode> LoadItems(Microsoft.Office.Interop.Word.Document document)
        {
            // Review nodes for OneClickCheck come first, then every child of the wordDic tree,
            // then every child of the subjectTerm tree. The appended nodes are not filtered by
            // checkId.
            return base.LoadItems(document)
                .Concat(Utility.LoadDocCustomTree(document, "http://www.founder.com/wordDic").ChildNodes.Cast<XmlNode>())
                .Concat(Utility.LoadDocCustomTree(document, "http://www.founder.com/subjectTerm").ChildNodes.Cast<XmlNode>());
        }
    }
}
