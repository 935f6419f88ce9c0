using System.Text.RegularExpressions;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 数字的分节：千分位加逗号，四位以上数字加四分空（U+2005）
    /// </summary>
    public static class FindReplaceGather
    {
        private const string QuarterSpace = "\u2005";

        /// <summary>
        /// 脚注尾注中：整数部分每 group 位加逗号
        /// </summary>
        public static void SetThousandth(ref Word.Range range, int group)
        {
            range.Text = Group(range.Text, ",", group, group + 1);
        }

        /// <summary>
        /// 正文中：整数部分不少于 minLength 位的数字，从第 start 个数字起每三位加逗号（comma 为 false 时加四分空）
        /// </summary>
        public static void SetThousandth(ref Word.Range range, bool comma, int start, int minLength)
        {
            string text = range.Text;
            range.Text = text.Substring(0, start) + Group(text.Substring(start), comma ? "," : QuarterSpace, 3, minLength);
        }

        public static void InsertText4_1Space(ref Word.Range range)
        {
            range.Text = Group(range.Text, QuarterSpace, 3, 5);
        }

        public static void InsertRang4_1Space(ref Word.Range range)
        {
            range.Text = Group(range.Text, QuarterSpace, 3, 5);
        }

        /// <summary>
        /// 不在小数点后的、至少 minLength 位的数字串，从右起每 group 位插入 mark
        /// </summary>
        private static string Group(string text, string mark, int group, int minLength)
        {
            return Regex.Replace(text, @"(?<![\d.])\d{" + minLength + ",}", m =>
            {
                string digits = m.Value;
                for (int i = digits.Length - group; i > 0; i -= group)
                    digits = digits.Insert(i, mark);
                return digits;
            });
        }
    }
}
