/*
 * Creates a directory only when it is missing, and writes text to a file as UTF-8, replacing
 * whatever the file held before.
 */
using System.IO;
using System.Text;

namespace FrameWork.Common
{
    /// <summary>
    /// 目录与文本文件操作
    /// </summary>
    public class FileOperation
    {
        /// <summary>
        /// 目录不存在时创建
        /// </summary>
        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 以UTF-8写入文本（覆盖原文件）
        /// </summary>
        public static void WriteFile(string path, string text)
        {
            // Encoding.UTF8 makes the written file begin with a UTF-8 byte-order mark.
            File.WriteAllText(path, text, Encoding.UTF8);
        }
    }
}
