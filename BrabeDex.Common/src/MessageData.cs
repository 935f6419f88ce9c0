/*
 * Captures an error report's category, document path, details, function and remark when
 * constructed, and formats them as one header line followed by the details for logging.
 */
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 错误报告：类别、出错的文档、异常详情与出错的功能
    /// </summary>
    public class MessageData
    {
        public MessageType Type;
        public string DocName;
        public string Details;
        public string Function;
        public string Remark;

        public MessageData(MessageType type, Word.Document doc, string details, string function, string remark = "")
        {
            Type = type;
            // Reading FullName through COM can throw, e.g. for a closed document, so any failure
            // falls back to an empty name.
            try
            {
                DocName = doc == null ? "" : doc.FullName;
            }
            catch
            {
                DocName = "";
            }
            Details = details;
            Function = function;
            Remark = remark;
        }

        public override string ToString()
        {
            // E.g. type EXCEPTION, function Save, document a.docx and empty remark give
            // "[EXCEPTION] Save a.docx " with the details on the next line.
            return string.Format("[{0}] {1} {2} {3}\r\n{4}", Type, Function, DocName, Remark, Details);
        }
    }
}
