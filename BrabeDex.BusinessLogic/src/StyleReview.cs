using BrabeDex.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 体例检查：标题段落记为Outline（不计错误）与outlineLevels，服务按检查按钮的检查项（一键审校为括号引号不配对）查到的文字记为Review；
    /// 结果写入临时结果文件，同时按检查按钮（checkId）存入文档自定义XML（StyleNameSpace），供结果窗格与历史结果读取
    /// </summary>
    public class StyleReview
    {
        private readonly Word.Document _document;
        private readonly bool _oneClick;

        // 各检查按钮交给审校服务的检查项，检查项名即结果的inspectType；其余按钮（一键审校）做逻辑检查
        private static readonly Dictionary<string, string> CheckTypes = new Dictionary<string, string>
        {
            { "OutLineCheck", "标题序号不连续" }, { "ImageCheck", "图序不连续" }, { "RefCheck", "引用的文献不存在" },
            { "MetaCheck", "缺少元数据" }, { "PageElementCheck", "缺少版面要素" },
            { "ReferenceCheck", "文献类型标识缺失|文献未被引用|文献引用顺序不正确|文献重复" }, { "ReferenceFormat", "文献类型标识缺失" },
            { "ReferenceRef", "文献未被引用" }, { "ReferenceSeq", "文献引用顺序不正确" }, { "ReferenceDup", "文献重复" },
        };

        public StyleReview(Word.Application application, Word.Document document, bool isDoc, string originFile, bool oneClick = false, string controlId = "")
        {
            _document = document;
            _oneClick = oneClick;
        }

        public StyleResult Review(string controlId)
        {
            StyleResult result = new StyleResult { IsContinueReview = _oneClick };
            List<string> paragraphs = _document.Content.Text.TrimEnd('\r').Split('\r').ToList();
            string types;
            JObject data = JournalReviewRequest.Review("体例检查|" + (CheckTypes.TryGetValue(controlId, out types) ? types : "logicCheck"), new List<string> { string.Join("\r", paragraphs) });
            if (data == null)
                return result;

            XmlDocument xml = new XmlDocument();
            XmlElement root = xml.CreateElement("StyleResult");
            xml.AppendChild(root);
            XmlElement levels = xml.CreateElement("outlineLevels");
            foreach (string p in paragraphs.Where(p => Regex.IsMatch(p.Trim(), @"^(\d+(\.\d+)*|[一二三四五六七八九十]+、)\s*\S") && p.Trim().Length <= 30))
            {
                XmlElement outline = xml.CreateElement("Outline");
                outline.SetAttribute("inspectType", "");
                outline.SetAttribute("content", p.Trim());
                root.AppendChild(outline);
                XmlElement level = xml.CreateElement("level");
                level.InnerText = p.Trim();
                levels.AppendChild(level);
            }
            root.AppendChild(levels);
            XmlDocument journal = new XmlDocument();
            journal.AppendChild(journal.CreateElement("items"));
            foreach (JProperty type in ((JObject)data["found"]).Properties())
            foreach (string sentence in type.Value.Select(v => (string)v))
            {
                XmlElement review = xml.CreateElement("Review");
                review.SetAttribute("inspectType", type.Name == "logicCheck" ? "括号引号不配对" : type.Name);
                review.SetAttribute("content", sentence);
                root.AppendChild(review);
                XmlElement item = journal.CreateElement("item");
                item.SetAttribute("name", controlId.StartsWith("Reference") ? "reference" : controlId);
                item.SetAttribute("errorCode", "1");
                item.SetAttribute("content", sentence);
                journal.DocumentElement.AppendChild(item);
            }
            string stem = Path.Combine(FileManager.GetTempFolder(), Guid.NewGuid().ToString());
            result.xmlName = stem + ".xml";
            result.journalXmlName = stem + "_journal.xml";
            xml.Save(result.xmlName);
            journal.Save(result.journalXmlName);

            SaveToDocument(_document, controlId, root.ChildNodes.Cast<XmlElement>().Where(n => n.Name == "Review" || n.Name == "Outline")
                .Select(n => new[] { n.Name, n.GetAttribute("inspectType"), n.GetAttribute("content") }));
            result.styleSuccessed = true;
            return result;
        }

        /// <summary>
        /// 本次检查的结果（节点名、inspectType、content）替换文档中同一检查按钮（checkId）的旧结果
        /// </summary>
        internal static void SaveToDocument(Word.Document document, string checkId, IEnumerable<string[]> nodes)
        {
            XmlNode tree = Utility.LoadDocCustomTree(document, StringDefinition.StyleNameSpace);
            foreach (XmlNode old in tree.SelectNodes("*").Cast<XmlNode>().Where(n => n.Attributes["checkId"] != null && n.Attributes["checkId"].Value == checkId).ToList())
                tree.RemoveChild(old);
            foreach (string[] node in nodes)
            {
                XmlElement copy = tree.OwnerDocument.CreateElement(node[0], StringDefinition.StyleNameSpace);
                copy.SetAttribute("checkId", checkId);
                copy.SetAttribute("inspectType", node[1]);
                copy.SetAttribute("content", node[2]);
                tree.AppendChild(copy);
            }
            Utility.SaveReviewTreeToDocx(document, tree.OwnerDocument.OuterXml, StringDefinition.StyleNameSpace);
            document.Save();
        }
    }
}
