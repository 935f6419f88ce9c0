/*
 * Walks the exception and each inner exception, outermost first, appending type name, message and
 * stack trace for each level. Null input gives an empty string.
 */
using System;

namespace BrabeDex.Common
{
    /// <summary>
    /// 异常详情（含内部异常）用于错误报告
    /// </summary>
    public static class DisposeException
    {
        public static string ErrorDetails(Exception ex)
        {
            string details = "";
            for (Exception e = ex; e != null; e = e.InnerException)
                details += e.GetType().FullName + ": " + e.Message + "\r\n" + e.StackTrace + "\r\n";
            return details;
        }
    }
}
