/*
 * Helpers for the user's version and type, and for review data kept in Word custom XML parts.
 * LoadDocCustomTree parses a part into a standalone XmlDocument. Callers edit that copy, and
 * SaveReviewTreeToDocx writes it back by deleting the old part, adding a new one and marking the
 * document unsaved. The operation record and mark removal methods follow this load-edit-save
 * order, and the mark removal methods also clear matching content controls in the document body.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 用户版本与类型
    /// </summary>
    public static partial class Utility
    {
        public enum ReviewVersion
        {
            Low,
            High
        }

        public enum ReviewUserType
        {
            普通,
            开放日
        }

        /// <summary>
        /// 当前用户的版本，由 GetReviewVersion 按登录时保存的权限设置
        /// </summary>
        public static ReviewVersion UserReviewVersion = ReviewVersion.Low;

        public static ReviewUserType UserType = ReviewUserType.普通;

        /// <summary>
        /// 文档中某命名空间的自定义XML部件（byRoot为true时只取根名为root的）的根节点；没有时返回新的空根节点
        /// </summary>
        public static System.Xml.XmlNode LoadDocCustomTree(Microsoft.Office.Interop.Word.Document doc, string ns, bool byRoot = true, string root = "ReviewRoot")
        {
            // With byRoot false, the first part in the namespace is taken whatever its root name.
            foreach (Microsoft.Office.Interop.Word.CustomXMLPart part in doc.CustomXMLParts.SelectByNamespace(ns))
            {
                if (byRoot && part.RootName != root)
                    continue;
                System.Xml.XmlDocument found = new System.Xml.XmlDocument();
                // The part's XML is parsed afresh, so edits to the returned node reach the
                // document only through SaveReviewTreeToDocx.
                found.LoadXml(part.XML);
                return found.DocumentElement;
            }
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            // The fallback root is created in ns, in a document not yet stored anywhere.
            xml.AppendChild(xml.CreateElement(root, ns));
            return xml.DocumentElement;
        }

        /// <summary>
        /// 以xml替换文档中该命名空间、该根名的自定义XML部件
        /// </summary>
        public static void SaveReviewTreeToDocx(Microsoft.Office.Interop.Word.Document doc, string xml, string ns, string root = "ReviewRoot")
        {
            // Deleting first keeps a single part per namespace and root. The added part's
            // namespace comes from the xml text itself, so its root must be in ns to be found
            // again.
            DeleteCustomXMLPart(doc, ns, root);
            doc.CustomXMLParts.Add(xml);
            // Marks the document dirty so Word asks to save the change.
            doc.Saved = false;
        }

        /// <summary>
        /// 删除文档中该命名空间、该根名的自定义XML部件
        /// </summary>
        public static void DeleteCustomXMLPart(Microsoft.Office.Interop.Word.Document doc, string ns, string root)
        {
            // Every matching part is removed, not only the first.
            foreach (Microsoft.Office.Interop.Word.CustomXMLPart part in doc.CustomXMLParts.SelectByNamespace(ns))
            {
                if (part.RootName == root)
                {
                    part.Delete();
                    doc.Saved = false;
                }
            }
        }

        /// <summary>
        /// 文件被占用时记录占用说明（log为true时写日志）
        /// </summary>
        public static string GetOccupyProInfo(string file, bool log)
        {
            string info;
            try
            {
                // Exclusive access fails when any other handle is open. Any failure, such as a
                // missing file, is reported as occupied along with its message.
                using (System.IO.File.Open(file, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None)) { }
                info = file + " 未被占用";
            }
            catch (System.Exception ex)
            {
                info = file + " 被占用：" + ex.Message;
            }
            if (log)
                Founder.Proofread.Log.Logger.LogAppInfo(info);
            return info;
        }

        /// <summary>
        /// 专业版（permission 或 orgId 为 1）为 High，否则为 Low
        /// </summary>
        public static ReviewVersion GetReviewVersion()
        {
            // A missing setting doesn't equal "1", so it yields Low; the result is also stored in
            // UserReviewVersion.
            bool pro = "1".Equals(FileSetting.GetSetting("UserLogin", "permission")) || "1".Equals(FileSetting.GetSetting("UserLogin", "orgId"));
            UserReviewVersion = pro ? ReviewVersion.High : ReviewVersion.Low;
            return UserReviewVersion;
        }

        #region 文档中的审校数据（自定义XML部件）
        /// <summary>
        /// 命名空间为 nameSpace 的第一个自定义XML部件的文本，没有时为空串
        /// </summary>
        public static string GetPackInfoPart(Word.Document doc, string nameSpace)
        {
            Word.CustomXMLParts parts = doc.CustomXMLParts.SelectByNamespace(nameSpace);
            // CustomXMLParts is a 1-based COM collection, so index 1 is the first part.
            return parts.Count == 0 ? string.Empty : parts[1].XML;
        }

        /// <summary>
        /// 审校结果树（命名空间 ReviewNameSpace）
        /// </summary>
        public static XmlNode LoadReviewCustomTree(Word.Document doc, bool isToggle)
        {
            return LoadDocCustomTree(doc, ReviewNameSpace);
        }

        /// <summary>
        /// 记录某窗格最后操作的标记及其上一行的标记
        /// </summary>
        public static void SaveOperationRecord(Word.Document doc, string type, string curId, string prevId)
        {
            XmlNode root = LoadDocCustomTree(doc, OperationNameSpace);
            // One Operation child per pane type, found by its type attribute; the first call for a
            // type creates it, and later calls overwrite current and previous.
            XmlElement node = root.SelectSingleNode(string.Format("*[@type='{0}']", type)) as XmlElement;
            if (node == null)
            {
                node = root.OwnerDocument.CreateElement("Operation", OperationNameSpace);
                node.SetAttribute("type", type);
                root.AppendChild(node);
            }
            node.SetAttribute("current", curId);
            node.SetAttribute("previous", prevId);
            // The whole tree is written back, replacing the previous operation part.
            SaveReviewTreeToDocx(doc, root.OwnerDocument.OuterXml, OperationNameSpace);
        }

        public static void ReadOperationRecord(Word.Document doc, string type, ref string curId, ref string prevId)
        {
            XmlElement node = LoadDocCustomTree(doc, OperationNameSpace).SelectSingleNode(string.Format("*[@type='{0}']", type)) as XmlElement;
            // With no record, the ref values keep what the caller passed in; a missing attribute
            // reads as an empty string.
            if (node != null)
            {
                curId = node.GetAttribute("current");
                prevId = node.GetAttribute("previous");
            }
        }

        /// <summary>
        /// 元数据修改：按审校树中该类型、该内容的记录找到标记并清除
        /// </summary>
        public static void DeleteControlByXml(string type, string content, Word.Document doc, BackgroundWorker worker, string nameSpace)
        {
            // Tree nodes are removed and saved first; their stored ids then select the controls to
            // clear.
            HashSet<string> ids = new HashSet<string>(RemoveReviewNodes(type, content, doc, nameSpace));
            foreach (Word.ContentControl control in doc.ContentControls)
            {
                if (ids.Contains(control.ID))
                    ClearControlType(control, type);
            }
        }

        /// <summary>
        /// 逐个查看文档中的标记，清除该类型、该内容的标记，并删除审校树中的记录
        /// </summary>
        public static void DeleteControlByVSTO(string type, string content, Word.Document doc, BackgroundWorker worker, string nameSpace)
        {
            foreach (Word.ContentControl control in doc.ContentControls)
            {
                // Matches by exact range text and by type within the comma-separated Title, rather
                // than by stored id.
                if (control.Range.Text == content && (control.Title ?? "").Split(',').Contains(type))
                    ClearControlType(control, type);
            }
            RemoveReviewNodes(type, content, doc, nameSpace);
        }

        private static List<string> RemoveReviewNodes(string type, string content, Word.Document doc, string nameSpace)
        {
            XmlNode root = LoadDocCustomTree(doc, nameSpace);
            List<string> ids = new List<string>();
            // ToList snapshots the children, since removing from the live ChildNodes list during
            // enumeration would skip nodes.
            foreach (XmlElement node in root.ChildNodes.OfType<XmlElement>().ToList())
            {
                if (node.LocalName == "Review" && node.GetAttribute("inspectType") == type && node.GetAttribute("content") == content)
                {
                    ids.Add(node.GetAttribute("id"));
                    root.RemoveChild(node);
                }
            }
            // Saves even when nothing matched, which still marks the document unsaved.
            SaveReviewTreeToDocx(doc, root.OwnerDocument.OuterXml, nameSpace);
            return ids;
        }

        /// <summary>
        /// 标记只剩这一类型时去掉高亮并删除标记（保留文字），否则从 Title 中去掉该类型
        /// </summary>
        private static void ClearControlType(Word.ContentControl control, string type)
        {
            List<string> types = (control.Title ?? "").Split(',').ToList();
            // Remove drops only the first equal entry. Example: Title "错别字,标点符号" with type 错别字
            // becomes "标点符号"; Title "错别字" leaves no types, so the mark is removed.
            types.Remove(type);
            if (types.Count == 0)
            {
                control.Range.HighlightColorIndex = Word.WdColorIndex.wdNoHighlight;
                control.Range.Font.ColorIndex = Word.WdColorIndex.wdAuto;
                // Delete(false) removes the control but keeps its text, after highlight and font
                // colour are reset.
                control.Delete(false);
            }
            else
            {
                control.Title = string.Join(",", types);
            }
        }

        /// <summary>
        /// 公式识别面板的记录（根节点 FormulaRecogniteRoot）存入文档
        /// </summary>
        public static void SaveFormulaRecognTreeToDocx(Word.Document doc, string xml, string nameSpace)
        {
            // Same replace-by-root path as the review tree, under the FormulaRecogniteRoot root
            // name.
            SaveReviewTreeToDocx(doc, xml, nameSpace, "FormulaRecogniteRoot");
        }

        /// <summary>
        /// Changing these namespaces leaves parts saved in existing documents unfound.
        /// </summary>
        public const string ReviewNameSpace = "http://www.founder.com/review";
        public const string OperationNameSpace = "http://www.founder.com/operation";
        #endregion
    }
}
