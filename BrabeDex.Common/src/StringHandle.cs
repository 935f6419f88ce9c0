/*
 * Two string helpers: a file's MD5 digest as lowercase hex, and a lookup in semicolon-separated
 * key:value settings.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrabeDex.Common
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public static class StringHandle
    {
        /// <summary>
        /// 文件的MD5（小写十六进制）；文件被占用时抛出异常
        /// </summary>
        public static string GetMD5Hash(string file)
        {
            // FileShare.Read makes the open fail while another handle has the file open for
            // writing.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                // Each of the 16 digest bytes becomes two hex digits, giving 32 characters.
                foreach (byte b in md5.ComputeHash(fs))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// 从“Width:800;Height:600”形式的设置中取值，没有时返回空串
        /// </summary>
        public static string GetFormSettingValue(string setting, string key)
        {
            foreach (string pair in (setting ?? "").Split(';'))
            {
                int index = pair.IndexOf(':');
                // index > 0 skips entries with no colon or an empty key. The first match wins, and
                // the value keeps any later colons, e.g. key Pos in "Pos:1:2" gives "1:2".
                if (index > 0 && pair.Substring(0, index).Trim() == key)
                    return pair.Substring(index + 1).Trim();
            }
            return string.Empty;
        }
    }
}
