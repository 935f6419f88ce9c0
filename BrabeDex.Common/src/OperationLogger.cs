/*
 * Writes one usage-statistics line per user action to the application log. The line gives source,
 * function, operation kind, file name and detail, plus a suffix for settings changes.
 */
using System.IO;
using Founder.Proofread.Log;

namespace BrabeDex.Common
{
    /// <summary>
    /// 操作记录（使用统计），写入日志
    /// </summary>
    public static class OperationLogger
    {
        /// <summary>
        /// operation 为 LogMessage.Operation 的值（0：点击）；setting 表示设置类操作
        /// </summary>
        public static void PDFOperationLog(string file, string function, int operation, string source, string detail, bool setting = false)
        {
            // A null file gives an empty name; an operation code outside the enum prints as its
            // number.
            Logger.LogAppInfo(string.Format("操作记录：{0} {1} {2} 文件：{3} 详情：{4}{5}",
                source, function, (LogMessage.Operation)operation, Path.GetFileName(file ?? ""), detail, setting ? "（设置）" : ""));
        }
    }
}
