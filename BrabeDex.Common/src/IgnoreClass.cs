/*
 * Keeps the local ignore list as an XML file of Word elements with text, type and date attributes.
 * Each call reloads the file, or starts from an empty IgnoreWords root when the file is absent.
 * The two writing methods save the whole document back after creating the folder, so no state is
 * cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BrabeDex.Common
{
    /// <summary>
    /// 本机忽略词条：保存在 我的文档\插件名\AppData\IgnoreWords.xml，每条为词、审校类型与加入日期
    /// </summary>
    public static class IgnoreClass
    {
        private static string IgnoreFile { get { return Path.Combine(FileSetting.destPath, "IgnoreWords.xml"); } }

        private static XDocument Load()
        {
            return File.Exists(IgnoreFile) ? XDocument.Load(IgnoreFile) : new XDocument(new XElement("IgnoreWords"));
        }

        /// <summary>
        /// 把某类型下的词条加入本机忽略（已有的不重复加入）
        /// </summary>
        public static void SetReviewIgnoreAllType(string type, string words)
        {
            XDocument doc = Load();
            // An entry counts as present only when both text and type match, so one word can be
            // ignored under several types.
            if (!doc.Root.Elements("Word").Any(e => (string)e.Attribute("text") == words && (string)e.Attribute("type") == type))
                doc.Root.Add(new XElement("Word", new XAttribute("text", words), new XAttribute("type", type), new XAttribute("date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))));
            // The folder is created first because Load may have started from an empty document
            // before any folder exists.
            Directory.CreateDirectory(FileSetting.destPath);
            doc.Save(IgnoreFile);
        }

        /// <summary>
        /// 全部忽略词条（列：words、type、date）
        /// </summary>
        public static DataTable LoadIgnoreWords()
        {
            // Empty type and text filters return every stored entry.
            return GetSearchTable("", "", false);
        }

        /// <summary>
        /// 按类型（空为全部）与包含的文字（空为不限）查找忽略词条
        /// </summary>
        public static DataTable GetSearchTable(string type, string text, bool update)
        {
            DataTable table = new DataTable();
            table.Columns.Add("words");
            table.Columns.Add("type");
            table.Columns.Add("date");
            foreach (XElement e in Load().Root.Elements("Word"))
            {
                string words = (string)e.Attribute("text");
                string wordType = (string)e.Attribute("type");
                // Empty filters match all; the text test is a case-sensitive substring, e.g. "ab"
                // finds "cab" but not "AB".
                if ((string.IsNullOrEmpty(type) || wordType == type) && (string.IsNullOrEmpty(text) || words.Contains(text)))
                    table.Rows.Add(words, wordType, (string)e.Attribute("date"));
            }
            return table;
        }

        /// <summary>
        /// 删除所列的忽略词条
        /// </summary>
        public static void DeleteReviewIgnore(List<IgnoreWordsType> list)
        {
            XDocument doc = Load();
            // Remove on the query detaches all matches at once, so the live element list is not
            // disturbed; listed pairs not in the file are skipped.
            doc.Root.Elements("Word").Where(e => list.Any(w => w.IgnorWords == (string)e.Attribute("text") && w.ReviewType == (string)e.Attribute("type"))).Remove();
            Directory.CreateDirectory(FileSetting.destPath);
            doc.Save(IgnoreFile);
        }
    }
}
