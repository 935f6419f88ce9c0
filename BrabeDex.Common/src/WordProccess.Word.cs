/*
 * Checks on the Word document and its host: whether a saved .docx is encrypted, whether the host
 * rejects writes, whether the format can be reviewed, which document is still open, and which host
 * is running. HasPassword and IsWPSApplication turn exceptions into false. OverdueVerification
 * logs its exception and derives its answer from the message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Founder.Proofread.Log;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    public static partial class WordProccess
    {
        /// <summary>
        /// 加密文档：加密后的 .docx 不再是 zip 包，而是复合文档（D0 CF 11 E0）
        /// </summary>
        public static bool HasPassword(Word.Document doc)
        {
            try
            {
                // Unsaved documents have no path on disk and so count as unencrypted.
                if (!".docx".Equals(Path.GetExtension(doc.FullName), StringComparison.OrdinalIgnoreCase) || !File.Exists(doc.FullName))
                    return false;
                byte[] head = new byte[4];
                // FileShare.ReadWrite lets the header be read while Word keeps the file open.
                using (FileStream fs = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (fs.Read(head, 0, 4) < 4)
                        return false;
                }
                // These four bytes begin every compound-file header; an ordinary .docx starts with
                // the zip signature instead.
                return head[0] == 0xD0 && head[1] == 0xCF && head[2] == 0x11 && head[3] == 0xE0;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Office 未授权（功能受限）时，对文档的操作报“命令失败”
        /// </summary>
        public static bool OverdueVerification(Word.Document doc)
        {
            try
            {
                // Writing Saved back unchanged touches the document without altering it.
                doc.Saved = doc.Saved;
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // The check relies on the localized message text; any other exception counts as
                // not restricted.
                return ex.Message.Contains("命令失败");
            }
        }

        /// <summary>
        /// 最近一次字词审校提示的错误类型（由审校写入）
        /// </summary>
        public static List<string> ReviewErrorTypes = new List<string>();

        public static List<string> GetReviewErrorTypeList()
        {
            // Returns a copy, so callers can't change the shared list through it.
            return new List<string>(ReviewErrorTypes);
        }

        /// <summary>
        /// 文档可否审校：.docx与.doc可以（兼容模式由其后的保存处理）；其他格式不可，需另存为.docx（tip为true时提示）
        /// </summary>
        public static bool WordCompatibilityMode(Word.Document doc, bool tip)
        {
            // ToLower makes .DOCX match; a document that was never saved has no extension and is
            // refused.
            string ext = Path.GetExtension(doc.FullName).ToLower();
            if (ext == ".docx" || ext == ".doc")
                return true;
            if (tip)
                MessageBoxEx.Show("当前文档格式无法审校，请另存为“.docx”格式后重试。", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, false);
            return false;
        }

        /// <summary>
        /// doc仍打开时返回它，否则返回当前活动文档
        /// </summary>
        public static Word.Document GetActiveDocument(Word.Application application, Word.Document doc)
        {
            foreach (Word.Document open in application.Documents)
            {
                // Compares the COM references; if doc was closed, the current active document is
                // used instead.
                if (open == doc)
                    return doc;
            }
            return application.ActiveDocument;
        }

        public static bool IsWPSApplication(Word.Application application)
        {
            try
            {
                // Any failure reading the host name counts as not that host.
                return application.Name.ToUpper().Contains("WPS");
            }
            catch
            {
                return false;
            }
        }
    }
}
