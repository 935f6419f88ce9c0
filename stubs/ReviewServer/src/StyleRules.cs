// Stand-in for the review gateway: the plain rules of the journal style checks (outline, figures, citations, metadata, page elements, references).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ReviewGateway
{
    /// <summary>
    /// 体例检查的规则，按检查项名（即结果的inspectType）取用；每条规则读文稿的段落，返回查到的段落、引文或缺少的项目。
    /// 正文是“参考文献”标题之前的段落，文献表是其后以[n]开头的段落。
    /// </summary>
    public static class StyleRules
    {
        public static readonly Dictionary<string, Func<List<string>, List<string>>> Rules = new Dictionary<string, Func<List<string>, List<string>>>
        {
            ["标题序号不连续"] = l => OutOfSequence(Body(l).Where(p => p.Length <= 30), @"^(\d+(?:\.\d+)*)\s+\S"),
            ["图序不连续"] = l => OutOfSequence(l, @"^图\s*(\d+)\s"),
            ["引用的文献不存在"] = l => Citations(l).Distinct().Where(c => !Entries(l).Any(e => e.StartsWith(c))).ToList(),
            ["缺少元数据"] = l => new[] { "摘要", "关键词" }.Where(n => !l.Any(p => p.StartsWith(n))).ToList(),
            ["缺少版面要素"] = l => new[] { "中图分类号", "文献标识码" }.Where(n => !l.Any(p => p.StartsWith(n))).ToList(),
            ["文献类型标识缺失"] = l => Entries(l).Where(e => !Regex.IsMatch(e, @"\[[A-Z](/OL)?\]")).ToList(),
            ["文献未被引用"] = l => Entries(l).Where(e => !Citations(l).Contains(Regex.Match(e, @"^\[\d+\]").Value)).ToList(),
            ["文献引用顺序不正确"] = l => Citations(l).Where((c, i) => Citations(l).Take(i).Any(p => Number(p) > Number(c))).Distinct().ToList(),
            ["文献重复"] = l => Entries(l).Where((e, i) => Entries(l).Take(i).Any(p => p.Substring(p.IndexOf(']') + 1).Trim() == e.Substring(e.IndexOf(']') + 1).Trim())).ToList(),
        };

        public static List<string> Check(string type, List<string> texts)
        {
            return Rules[type](texts.SelectMany(t => t.Split('\r', '\n')).Select(p => p.Trim()).Where(p => p.Length > 0).ToList());
        }

        private static List<string> Body(List<string> l)
        {
            return l.TakeWhile(p => p != "参考文献").ToList();
        }

        private static List<string> Entries(List<string> l)
        {
            return l.SkipWhile(p => p != "参考文献").Where(p => Regex.IsMatch(p, @"^\[\d+\]")).ToList();
        }

        private static List<string> Citations(List<string> l)
        {
            return Body(l).SelectMany(p => Regex.Matches(p, @"\[\d+\]").Cast<Match>().Select(m => m.Value)).ToList();
        }

        private static int Number(string citation)
        {
            return int.Parse(citation.Trim('[', ']'));
        }

        /// <summary>编号（1、1.2……）不接着同一层上一个编号的段落</summary>
        private static List<string> OutOfSequence(IEnumerable<string> paragraphs, string pattern)
        {
            var last = new Dictionary<string, int>();
            var found = new List<string>();
            foreach (string p in paragraphs)
            {
                Match m = Regex.Match(p, pattern);
                if (!m.Success) continue;
                string[] parts = m.Groups[1].Value.Split('.');
                string parent = string.Join(".", parts.Take(parts.Length - 1));
                int n = int.Parse(parts.Last()), prev;
                last.TryGetValue(parent, out prev);
                if (n != prev + 1) found.Add(p);
                last[parent] = n;
            }
            return found;
        }
    }
}
