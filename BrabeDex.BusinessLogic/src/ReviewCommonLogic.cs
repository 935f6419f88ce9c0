using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BrabeDex.Common;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 结果窗格共用的表格与窗格设置
    /// </summary>
    public static partial class ReviewCommonLogic
    {
        /// <summary>
        /// 滚动表格使第 index 行显示在首行
        /// </summary>
        public static void SetFirstDisplayedScrollingRowIndex(DataGridView grid, int index)
        {
            if (index >= 0 && index < grid.Rows.Count)
                grid.FirstDisplayedScrollingRowIndex = index;
        }

        /// <summary>
        /// 备份设置（BackupSetting）所选的备份文件夹：AppData\BrabeDex.Plugin.Journal.Config.xml 的 BackupFolderName，
        /// backup（默认）为 我的文档\插件名\Temp\backup
        /// </summary>
        public static string BackupFolder()
        {
            string folder = "backup", config = Path.Combine(FileSetting.destPath, "BrabeDex.Plugin.Journal.Config.xml");
            if (File.Exists(config))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(config);
                folder = xml.SelectSingleNode("Config/BackupFolderName").InnerText;
            }
            return folder == "backup" ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), PluginName._pluginName, "Temp", "backup") : folder;
        }

        /// <summary>
        /// 审校前保存文稿并在备份文件夹（BackupFolder）下留一份带时间的备份；失败时提示并返回false
        /// </summary>
        public static bool SaveAndbakFile(Word.Document document)
        {
            try
            {
                if (!document.Saved)
                    document.Save();
                string dir = BackupFolder();
                Directory.CreateDirectory(dir);
                File.Copy(document.FullName, Path.Combine(dir, Path.GetFileNameWithoutExtension(document.FullName) + DateTime.Now.ToString("_yyyyMMddHHmmss") + Path.GetExtension(document.FullName)), true);
                return true;
            }
            catch (Exception ex)
            {
                Founder.Proofread.Log.Logger.LogException(ex);
                MessageBoxEx.Show("稿件保存或备份失败，请保存后重试。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return false;
            }
        }

        /// <summary>
        /// 去掉内容控件外壳、保留其中文字
        /// </summary>
        private static bool Unwrap(IEnumerable<SdtElement> sdts)
        {
            bool any = false;
            foreach (SdtElement sdt in sdts.ToList())
            {
                OpenXmlElement content = sdt.Elements().FirstOrDefault(e => e.LocalName.StartsWith("sdtContent"));
                if (content != null)
                {
                    foreach (OpenXmlElement child in content.ChildElements.ToList())
                    {
                        child.Remove();
                        sdt.InsertBeforeSelf(child);
                    }
                }
                sdt.Remove();
                any = true;
            }
            return any;
        }

        private static IEnumerable<SdtElement> Sdts(WordprocessingDocument package)
        {
            return package.MainDocumentPart.Document.Descendants<SdtElement>();
        }

        /// <summary>
        /// 删除审校结果树（节点的id为内容控件ID）所列的内容控件，保留文字；删除了任一个时返回true
        /// </summary>
        public static bool DeleteReviewContentControl(WordprocessingDocument package, XmlNode tree, string ns)
        {
            List<string> ids = tree.SelectNodes("//@id").Cast<XmlNode>().Select(a => a.Value).ToList();
            return Unwrap(Sdts(package).Where(s => s.SdtProperties != null && s.SdtProperties.GetFirstChild<SdtId>() != null
                && ids.Contains(s.SdtProperties.GetFirstChild<SdtId>().Val.ToString())));
        }

        /// <summary>
        /// 删除标记为该命名空间（Tag）的全部内容控件：Word中的与文件包中的
        /// </summary>
        public static void AllContentControlDelete(Word.Document document, WordprocessingDocument package, string ns)
        {
            foreach (Word.ContentControl cc in document.ContentControls)
            {
                if (cc.Tag == ns)
                    cc.Delete(false);
            }
            Unwrap(Sdts(package).Where(s => s.SdtProperties != null && s.SdtProperties.GetFirstChild<Tag>() != null && s.SdtProperties.GetFirstChild<Tag>().Val == ns));
        }

        /// <summary>
        /// 删除审校结果树中的查重结果（inspectType为“上下文查重”）及其内容控件
        /// </summary>
        public static bool DeleteDuplicateDate(WordprocessingDocument package, XmlNode reviewTree)
        {
            XmlDocument dup = new XmlDocument();
            dup.AppendChild(dup.CreateElement("Dup"));
            foreach (XmlNode node in reviewTree.SelectNodes("*[@inspectType='上下文查重']").Cast<XmlNode>().ToList())
            {
                dup.DocumentElement.AppendChild(dup.ImportNode(node, true));
                reviewTree.RemoveChild(node);
            }
            return DeleteReviewContentControl(package, dup.DocumentElement, "");
        }

        /// <summary>
        /// 删除体例检查结果所列的内容控件
        /// </summary>
        public static void DeleteStyleData(WordprocessingDocument package, XmlNode styleTree)
        {
            DeleteReviewContentControl(package, styleTree, StringDefinition.StyleNameSpace);
        }

        /// <summary>
        /// 系统配置 type+"Pane"（"键:值;键:值"）中 key 的值，没有时为空串
        /// </summary>
        public static string GetPaneWidthValue(string type, string key, bool isSystem)
        {
            return FileSetting.GetSystemSetting(type + "Pane").Split(';').Select(p => p.Split(new[] { ':' }, 2)).Where(p => p.Length == 2 && p[0] == key).Select(p => p[1]).FirstOrDefault() ?? "";
        }
    }
}
