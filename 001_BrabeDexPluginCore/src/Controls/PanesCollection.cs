using System.Collections.Generic;
using BrabeDex.Common;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Plugin.Core.Controls
{
    /// <summary>
    /// 文档中已有结果的检查窗格（按钮id），按结果窗格顶部队列栏的顺序，序号（从1起）同队列栏
    /// </summary>
    public class PanesCollection
    {
        private static readonly KeyValuePair<string, string>[] Panes =
        {
            new KeyValuePair<string, string>("CorrigendumButton", "http://www.founder.com/wordDic"),
            new KeyValuePair<string, string>("DupCheck", "http://www.founder.com/review"),
            new KeyValuePair<string, string>("SerialCheck", StringDefinition.SerialCheckNameSpace),
            new KeyValuePair<string, string>("KnowledgeCheck", "http://www.founder.com/knowledge"),
            new KeyValuePair<string, string>("FormatCheck", "http://www.founder.com/format"),
            new KeyValuePair<string, string>("JourSerialCheck", StringDefinition.StyleNameSpace),
        };

        public DoubleQueue<string> PanesQueue(Word.Document doc)
        {
            DoubleQueue<string> queue = new DoubleQueue<string>();
            for (int i = 0; i < Panes.Length; i++)
            {
                if (doc.CustomXMLParts.SelectByNamespace(Panes[i].Value).Count > 0)
                    queue.Add(Panes[i].Key, i + 1);
            }
            return queue;
        }
    }
}
