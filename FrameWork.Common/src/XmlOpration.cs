using System.IO;
using System.Text;

namespace FrameWork.Common
{
    /// <summary>
    /// XML 文件操作
    /// </summary>
    public class XmlOpration
    {
        /// <summary>
        /// 读取 XML 文件的全部文本
        /// </summary>
        public static string FindContent(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }
    }
}
