/*
 * Lists the result panes a document has data for. Each entry is a button id with its position in
 * the result pane's queue bar.
 */
using BrabeDex.Common;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Plugin.Core.Controls
{
    /// <summary>
    /// 文档中已有结果、本插件能打开的检查窗格（按钮id），按结果窗格顶部队列栏的顺序，序号（从1起）同队列栏
    /// </summary>
    public class PanesCollection
    {
        public DoubleQueue<string> PanesQueue(Word.Document doc)
        {
            DoubleQueue<string> queue = new DoubleQueue<string>();
            // 字词符号检查的结果存于wordDic命名空间，上下文查重的结果存于体例结果树中（checkId为DupCheck）
            if (doc.CustomXMLParts.SelectByNamespace("http://www.founder.com/wordDic").Count > 0)
                queue.Add("CorrigendumButton", 1);
            // Selects child elements of the style result tree whose checkId attribute is DupCheck.
            // Any match adds the duplicate-check pane as number 2.
            if (Utility.LoadDocCustomTree(doc, StringDefinition.StyleNameSpace).SelectNodes("*[@checkId='DupCheck']").Count > 0)
                queue.Add("DupCheck", 2);
            // A document with neither kind of result yields an empty queue.
            return queue;
        }
    }
}
