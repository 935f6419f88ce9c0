// Stand-in for the review gateway: the few plain review rules it applies to an uploaded file, and the small PDFs it writes.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ReviewGateway
{
    public static class ReviewRules
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        // 字符类、知识类的各子项依次轮用这几条规则
        private static readonly Regex[] CharRules =
        {
            new Regex(@"\b(\w+)\s+\1\b|([\u4e00-\u9fff]{2,})\2", RegexOptions.IgnoreCase),       // 重复字词
            new Regex(@"([，。！？、；：,!?;:])\1+"),                        // 重复标点
            new Regex(@"[\u4e00-\u9fff][,;:!?]|[,;:!?][\u4e00-\u9fff]"),   // 中文里的半角标点
            new Regex(@"\d{5,}"),                                           // 未分节的长数字
        };
        private static readonly string[][] Pairs = { new[] { "(", ")" }, new[] { "（", "）" }, new[] { "“", "”" }, new[] { "《", "》" }, new[] { "[", "]" }, new[] { "【", "】" } };

        /// <summary>Text of each page: the literal strings of each PDF content stream (Flate streams inflated); a file that is not a PDF is one page of UTF-8 text.</summary>
        public static List<string> ExtractPages(byte[] data)
        {
            string raw = Latin1.GetString(data);
            if (!raw.StartsWith("%PDF"))
            {
                return new List<string> { Encoding.UTF8.GetString(data) };
            }
            List<string> pages = new List<string>();
            foreach (Match m in Regex.Matches(raw, @"\bobj((?:(?!endobj).)*?)\bstream\r?\n(.*?)endstream", RegexOptions.Singleline))
            {
                string content = m.Groups[2].Value;
                if (m.Groups[1].Value.Contains("/FlateDecode"))
                {
                    try
                    {
                        using (var z = new DeflateStream(new MemoryStream(Latin1.GetBytes(content), 2, content.Length - 2), CompressionMode.Decompress))
                        using (var o = new MemoryStream())
                        {
                            z.CopyTo(o);
                            content = Latin1.GetString(o.ToArray());
                        }
                    }
                    catch (Exception) { continue; }
                }
                if (!Regex.IsMatch(content, @"\bBT\b")) continue;
                var parts = Regex.Matches(content, @"\(((?:\\.|[^\\)])*)\)\s*(?:Tj|'|"")|\[((?:[^\]])*)\]\s*TJ", RegexOptions.Singleline).Cast<Match>()
                    .Select(t => t.Groups[1].Success ? Unescape(t.Groups[1].Value) : string.Concat(Regex.Matches(t.Groups[2].Value, @"\(((?:\\.|[^\\)])*)\)").Cast<Match>().Select(s => Unescape(s.Groups[1].Value))));
                pages.Add(Encoding.UTF8.GetString(Latin1.GetBytes(string.Join(" ", parts))));
            }
            return pages;
        }

        /// <summary>
        /// Findings per review type named in reviewType ("a#b|c|d#docsim"): a group without sub-types is counted
        /// under its own name, otherwise each sub-type is. logicCheck = sentences with unpaired brackets or quotes; the StyleRules types apply their own rule;
        /// docsim = sentences of senLengthLimit or more chars that occur again; other types take CharRules in turn.
        /// </summary>
        public static Dictionary<string, List<string>> Check(List<string> pages, string reviewType, int senLengthLimit, out JArray dupDetail)
        {
            var sentences = new List<Tuple<int, int, string>>();   // page, index, text
            for (int p = 0; p < pages.Count; p++)
            {
                foreach (string s in Regex.Split(pages[p], @"(?<=[。！？；!?;]|\.\s)"))
                {
                    string t = Regex.Replace(s, @"\s+", " ").Trim();
                    if (t.Length > 0) sentences.Add(Tuple.Create(p + 1, sentences.Count + 1, t));
                }
            }
            var found = new Dictionary<string, List<string>>();
            dupDetail = new JArray();
            int rule = 0;
            foreach (string group in reviewType.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] items = group.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string type in items.Length > 1 ? items.Skip(1) : items)
                {
                    if (type == "logicCheck")
                    {
                        found[type] = sentences.Select(s => s.Item3).Where(s => Pairs.Any(pr => Count(s, pr[0]) != Count(s, pr[1]))).ToList();
                    }
                    else if (type == "docsim")
                    {
                        found[type] = new List<string>();
                        foreach (var g in sentences.Where(s => s.Item3.Length >= senLengthLimit).GroupBy(s => s.Item3).Where(g => g.Count() > 1))
                        {
                            foreach (var s in g)
                            {
                                bool first = s == g.First();
                                dupDetail.Add(new JObject { ["percDes"] = first ? "基准句" : "相同", ["baseSentence"] = first ? 1 : 0, ["pindex"] = s.Item2, ["pageIndex"] = s.Item1, ["content"] = s.Item3, ["refPerc"] = "1" });
                                if (!first) found[type].Add(s.Item3);
                            }
                        }
                    }
                    else if (StyleRules.Rules.ContainsKey(type))
                    {
                        found[type] = StyleRules.Check(type, pages);
                    }
                    else
                    {
                        Regex r = CharRules[rule++ % CharRules.Length];
                        found[type] = pages.SelectMany(p => r.Matches(p).Cast<Match>().Select(m => m.Value)).ToList();
                    }
                }
            }
            return found;
        }

        public static List<string> MarkLines(string fileName, Dictionary<string, List<string>> found)
        {
            var lines = new List<string> { "Marked copy: " + fileName, "Findings: " + found.Values.Sum(v => v.Count) };
            foreach (var kv in found)
            {
                lines.AddRange(kv.Value.Select(v => "[" + kv.Key + "] " + v));
            }
            return lines;
        }

        public static List<string> ReportLines(string fileName, Dictionary<string, List<string>> found)
        {
            var lines = new List<string> { "Review report: " + fileName };
            lines.AddRange(found.Select(kv => kv.Key + ": " + kv.Value.Count));
            lines.Add("total: " + found.Values.Sum(v => v.Count));
            return lines;
        }

        /// <summary>A one-page PDF (Helvetica) showing the lines; characters outside ASCII print as '?'.</summary>
        public static byte[] Pdf(List<string> lines)
        {
            StringBuilder text = new StringBuilder("BT /F1 11 Tf 14 TL 40 800 Td\n");
            foreach (string line in lines.Take(54))
            {
                string ascii = new string(line.Select(c => c < 32 || c > 126 ? '?' : c).ToArray());
                text.Append("(" + ascii.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
            }
            text.Append("ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static int Count(string s, string sub)
        {
            return (s.Length - s.Replace(sub, "").Length) / sub.Length;
        }

        private static string Unescape(string s)
        {
            return Regex.Replace(s, @"\\([nrt\\()]|[0-7]{1,3})", m =>
            {
                string e = m.Groups[1].Value;
                switch (e)
                {
                    case "n": return "\n";
                    case "r": return "\r";
                    case "t": return "\t";
                    case "\\": case "(": case ")": return e;
                    default: return ((char)Convert.ToInt32(e, 8)).ToString();
                }
            });
        }
    }
}
