using System;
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
                if (!".docx".Equals(Path.GetExtension(doc.FullName), StringComparison.OrdinalIgnoreCase) || !File.Exists(doc.FullName))
                    return false;
                byte[] head = new byte[4];
                using (FileStream fs = new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (fs.Read(head, 0, 4) < 4)
                        return false;
                }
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
                doc.Saved = doc.Saved;
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return ex.Message.Contains("命令失败");
            }
        }

        public static bool IsWPSApplication(Word.Application application)
        {
            try
            {
                return application.Name.ToUpper().Contains("WPS");
            }
            catch
            {
                return false;
            }
        }
    }
}
