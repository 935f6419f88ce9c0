/*
 * Converts full-width ASCII-range characters to half-width through a shared singleton, working on
 * a copy of the input.
 */
using System.Text;

namespace BrabeDex.Common
{
    /// <summary>
    /// 全角、半角字符转换
    /// </summary>
    public class FullhalfanglesManager
    {
        public static readonly FullhalfanglesManager Instance = new FullhalfanglesManager();

        /// <summary>
        /// 全角字符（！到～与全角空格）转为半角
        /// </summary>
        public string fullangleStringToHalfangleString(string str)
        {
            // A null input yields an empty string rather than throwing.
            StringBuilder sb = new StringBuilder(str ?? "");
            for (int i = 0; i < sb.Length; i++)
            {
                if (sb[i] == '\u3000')
                    sb[i] = ' ';
                else if (sb[i] >= '\uFF01' && sb[i] <= '\uFF5E')
                    sb[i] = (char)(sb[i] - 0xFEE0);
            }
            return sb.ToString();
        }
    }
}
