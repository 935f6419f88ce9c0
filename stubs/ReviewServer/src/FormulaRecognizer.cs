// Stand-in for the gateway's formula recognition: the formula of a JPEG is the text of its comment segment (no image reading).
using System;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ReviewGateway
{
    public static class FormulaRecognizer
    {
        /// <summary>
        /// 请求 {"src": "data:image/jpeg;base64,…", "formats": [...]}：图片带注释段（FF FE）时以其文字为 LaTeX，
        /// 返回 latex_styled 与按字符拆出的 MathML；没有注释段时为 image_no_content。结果是 JSON 文本（data 字段为字符串）。
        /// </summary>
        public static string Recognize(byte[] body)
        {
            JObject req = JObject.Parse(Encoding.UTF8.GetString(body));
            string src = (string)req["src"] ?? "";
            byte[] jpg = Convert.FromBase64String(src.Substring(src.IndexOf(',') + 1));
            string latex = JpegComment(jpg);
            JObject result = new JObject();
            if (string.IsNullOrWhiteSpace(latex))
            {
                result["error_info"] = "image_no_content";
                return result.ToString(Formatting.None);
            }
            var formats = req["formats"] == null ? new string[0] : req["formats"].Select(f => (string)f).ToArray();
            if (formats.Contains("latex_styled"))
                result["latex_styled"] = latex;
            if (formats.Contains("mathml"))
                result["mathml"] = ToMathML(latex);
            result["latex_confidence"] = 1.0;
            return result.ToString(Formatting.None);
        }

        private static string JpegComment(byte[] jpg)
        {
            int i = 2;
            while (i + 4 <= jpg.Length && jpg[0] == 0xFF && jpg[1] == 0xD8 && jpg[i] == 0xFF)
            {
                byte marker = jpg[i + 1];
                int length = (jpg[i + 2] << 8) | jpg[i + 3];
                if (marker == 0xFE)
                    return Encoding.UTF8.GetString(jpg, i + 4, Math.Min(length - 2, jpg.Length - i - 4));
                if (marker == 0xDA)
                    break;
                i += 2 + length;
            }
            return null;
        }

        // 字母为 mi、数字串为 mn、命令与其他符号为 mo；花括号与上下标记号不输出
        private static string ToMathML(string latex)
        {
            var sb = new StringBuilder("<math xmlns=\"http://www.w3.org/1998/Math/MathML\">");
            foreach (Match m in Regex.Matches(latex, @"\\[A-Za-z]+|[A-Za-z]|\d+(\.\d+)?|[^\s{}^_$]"))
            {
                string tag = char.IsLetter(m.Value[0]) ? "mi" : char.IsDigit(m.Value[0]) ? "mn" : "mo";
                sb.AppendFormat("<{0}>{1}</{0}>", tag, SecurityElement.Escape(m.Value));
            }
            return sb.Append("</math>").ToString();
        }
    }
}
