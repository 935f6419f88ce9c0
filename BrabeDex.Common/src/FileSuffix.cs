/*
 * Holds the XML file extension as a shared constant.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 文件后缀
    /// </summary>
    public static class FileSuffix
    {
        /// <summary>
        /// The value includes the leading dot.
        /// </summary>
        public const string Xml = ".xml";
    }
}
