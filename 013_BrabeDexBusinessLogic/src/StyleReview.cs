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
    /// 体例检查：标题段落记为Outline（不计错误）与outlineLevels，服务查到的括号引号不配对的句子记为Review；
    /// 结果写入临时结果文件，同时按检查按钮（checkId）存入文档自定义XML（StyleNameSpace），供结果窗格与历史结果读取
    /// </summary>
    public class StyleReview
    {
        private readonly Word.Document _document;
        private readonly bool _oneClick;

        public StyleReview(Word.Application application, Word.Document document, bool isDoc, string originFile, bool oneClick = false, string controlId = "")
        {
            _document = document;
            _oneClick = oneClick;
        }

        public StyleResult Review(string controlId)
        {
            StyleResult result = new StyleResult { IsContinueReview = _oneClick };
            List<string> paragraphs = _document.Content.Text.TrimEnd('\r').Split('\r').ToList();
            JObject data = JournalReviewRequest.Review("体例检查|logicCheck", new List<string> { string.Join("\r", paragraphs) });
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
            foreach (string sentence in data["found"]["logicCheck"].Select(v => (string)v))
            {
                XmlElement review = xml.CreateElement("Review");
                review.SetAttribute("inspectType", "括号引号不配对");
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

            // 本次检查的结果替换文档中同一检查按钮的旧结果
            XmlNode tree = Utility.LoadDocCustomTree(_document, StringDefinition.StyleNameSpace);
            foreach (XmlNode old in tree.SelectNodes("*").Cast<XmlNode>().Where(n => n.Attributes["checkId"] != null && n.Attributes["checkId"].Value == controlId).ToList())
                tree.RemoveChild(old);
            foreach (XmlElement node in root.ChildNodes.Cast<XmlNode>().Where(n => n.Name == "Review" || n.Name == "Outline").ToList())
            {
                XmlElement copy = tree.OwnerDocument.CreateElement(node.Name, StringDefinition.StyleNameSpace);
                copy.SetAttribute("checkId", controlId);
                copy.SetAttribute("inspectType", node.GetAttribute("inspectType"));
                copy.SetAttribute("content", node.GetAttribute("content"));
                tree.AppendChild(copy);
            }
            Utility.SaveReviewTreeToDocx(_document, tree.OwnerDocument.OuterXml, StringDefinition.StyleNameSpace);
            _document.Save();
            result.styleSuccessed = true;
            return result;
        }
    }
}
