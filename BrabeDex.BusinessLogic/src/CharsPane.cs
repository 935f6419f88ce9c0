using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using BrabeDex.Common;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 字词符号类结果窗格的数据：审校树（命名空间 nameSpace 下的 ReviewRoot/Review）与文档中的标记（内容控件，Title 为逗号分隔的类型）
    /// </summary>
    public class CharsPane
    {
        private readonly Word.Document _document;
        private readonly string _nameSpace;

        public CharsPane(Word.Application application, bool isToggleBotton, string nameSpace, string buttonId)
        {
            _document = application.ActiveDocument;
            _nameSpace = nameSpace;
        }

        /// <summary>
        /// 文档中保存了这次检查的结果树
        /// </summary>
        public bool HasExecute(XmlNode root)
        {
            return _document.CustomXMLParts.SelectByNamespace(_nameSpace).Count > 0;
        }

        /// <summary>
        /// 结果树中有结果
        /// </summary>
        public bool HasData(XmlNode root)
        {
            return root != null && root.ChildNodes.OfType<XmlElement>().Any(n => n.LocalName == "Review" && n.HasAttribute("inspectType"));
        }

        /// <summary>
        /// 结果中还有标记仍在文档里
        /// </summary>
        public bool HasResult(XmlNode root, DataTable dt, HashSet<string> types)
        {
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// 可自动修改的类型，位置即改法：0 千分位，1 连接符号，2 按建议替换，3 全角转半角，4 四分空
        /// </summary>
        public List<string> GetModifyList()
        {
            return new List<string> { "千分位检查", "连接符号检查", "非法字符检查", "全半角检查", "四分空检查" };
        }

        /// <summary>
        /// 按 ID 收集带这些类型的标记（正文与脚注尾注分开），返回出现的类型；loadLimit 时只收集 LoadDataLimit 个
        /// </summary>
        public List<string> GetContentDict(HashSet<string> types, ref Dictionary<string, Word.ContentControl> main, ref Dictionary<string, Word.ContentControl> notes, bool displayLimit, bool loadLimit)
        {
            HashSet<string> found = new HashSet<string>();
            int count = 0;
            foreach (Word.ContentControl control in _document.ContentControls)
            {
                List<string> controlTypes = (control.Title ?? "").Split(',').Where(types.Contains).ToList();
                if (controlTypes.Count == 0)
                    continue;
                if (loadLimit && count++ >= StringDefinition.LoadDataLimit)
                    break;
                Word.WdStoryType story = control.Range.StoryType;
                if (story == Word.WdStoryType.wdFootnotesStory || story == Word.WdStoryType.wdEndnotesStory)
                    notes[control.ID] = control;
                else
                    main[control.ID] = control;
                found.UnionWith(controlTypes);
            }
            return found.ToList();
        }

        /// <summary>
        /// 结果表：每条标记仍在文档中的 Review 一行；displayLimit 时只取 ResultsDisplayLimit 行
        /// </summary>
        public DataTable GetMode(XmlNode root, Dictionary<string, Word.ContentControl> main, Dictionary<string, Word.ContentControl> notes, bool displayLimit, bool loadLimit)
        {
            DataTable dt = new DataTable();
            foreach (string column in new[] { "ContentId", "InspectType", "Rule", "InspectCategory", "Content", "Lookup", "Context", "Source" })
                dt.Columns.Add(column, typeof(string));
            dt.Columns.Add("RangeStart", typeof(int));
            dt.Columns.Add("Revisability", typeof(bool));
            dt.Columns.Add("ContentIndex", typeof(int));
            foreach (XmlElement review in root.ChildNodes.OfType<XmlElement>().Where(n => n.LocalName == "Review"))
            {
                string id = review.GetAttribute("id");
                if (!main.ContainsKey(id) || (displayLimit && dt.Rows.Count >= StringDefinition.ResultsDisplayLimit))
                    continue;
                string content = review.GetAttribute("content");
                string context = review.GetAttribute("context");
                dt.Rows.Add(id, review.GetAttribute("inspectType"), review.GetAttribute("rule"), review.GetAttribute("inspectCategory"),
                    (notes.ContainsKey(id) ? "【脚注/尾注】" : "") + content, review.GetAttribute("lookup"), context, review.GetAttribute("source"),
                    main[id].Range.Start, review.GetAttribute("revisability") != "false", Math.Max(0, context.IndexOf(content, StringComparison.Ordinal)));
            }
            return dt;
        }

        /// <summary>
        /// 类型按反馈编号的顺序显示，未知类型在后
        /// </summary>
        public HashSet<string> Rearrange(HashSet<string> types)
        {
            return new HashSet<string>(types.OrderBy(t => StringDefinition.typeDict.ContainsKey(t) ? StringDefinition.typeDict[t] : int.MaxValue));
        }

        /// <summary>
        /// 在文档中选中该行的标记
        /// </summary>
        public void ActiveContent(DataGridView grid, Dictionary<string, Word.ContentControl> dict, int row)
        {
            string id = Convert.ToString(grid.Rows[row].Cells["ContentId"].Value);
            if (dict.ContainsKey(id))
                dict[id].Range.Select();
        }

        public string GetPackInfoPart(Word.Document doc)
        {
            return Utility.GetPackInfoPart(doc, _nameSpace);
        }

        /// <summary>
        /// 去掉数字中间的空格（再重新分节）
        /// </summary>
        public string ProcessSpace(string text)
        {
            return Regex.Replace(text, @"(?<=\d)[\s\u2005\u3000,]+(?=\d)", "");
        }

        /// <summary>
        /// 把范围中的连接符号换成选定的符号
        /// </summary>
        public void SetConnectives(ref Word.Range range, JoinSymbol join)
        {
            range.Text = Regex.Replace(range.Text, "——|—|～|~|–|-", join.Symbol);
        }

        /// <summary>
        /// 修改结束后选中最后改动的文字
        /// </summary>
        public void SelectAlterRange(object begin, object end, Word.Range range)
        {
            _document.Range(ref begin, ref end).Select();
        }

        /// <summary>
        /// 误报反馈附带的详细信息：标记所在段落的文字
        /// </summary>
        public string DetailString(string contentId, Dictionary<string, Word.ContentControl> dict)
        {
            if (!dict.ContainsKey(contentId))
                return string.Empty;
            string text = _document.Content.Text;
            int start = dict[contentId].Range.Start;
            int from = text.LastIndexOf('\r', Math.Max(0, start - 1)) + 1;
            int to = text.IndexOf('\r', start);
            return text.Substring(from, (to < 0 ? text.Length : to) - from);
        }
    }
}
