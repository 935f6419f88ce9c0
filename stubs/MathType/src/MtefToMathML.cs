// Stand-in for the MathType SDK's MathML translator: reads MTEF 5 equation records and writes MathML 2 text.
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace MTSDKDN
{
    /// <summary>
    /// 认识的记录：END、LINE、CHAR（修饰记录读过不译）、TMPL（上下标模板译为 msub/msup/msubsup，其余模板只保留各行）、
    /// 尺寸记录 10-14、FONT_STYLE_DEF、FONT_DEF、ENCODING_DEF、EQN_PREFS（读过不译）。其他记录无法跳过，翻译失败。
    /// </summary>
    static class MtefToMathML
    {
        private class Reader
        {
            public byte[] Data;
            public int Pos;
            public int Len;

            public byte Byte()
            {
                if (Pos >= Len) throw new FormatException("MTEF 数据不完整");
                return Data[Pos++];
            }

            public int UInt16()
            {
                int lo = Byte();
                return lo | (Byte() << 8);
            }

            // 0xFF 开头的无符号整数后跟两字节
            public int UInt()
            {
                int b = Byte();
                return b == 0xFF ? UInt16() : b;
            }

            public void String()
            {
                while (Byte() != 0) { }
            }

            // 半字节编码的尺寸数组：count 个尺寸，各以半字节 0xF 结束
            public void Dims()
            {
                int count = Byte();
                bool high = true;
                byte cur = 0;
                while (count > 0)
                {
                    if (high) cur = Byte();
                    int nibble = high ? cur >> 4 : cur & 0x0F;
                    high = !high;
                    if (nibble == 0x0F) count--;
                }
            }
        }

        public static string Translate(byte[] data, int len)
        {
            try
            {
                var r = new Reader { Data = data, Len = Math.Min(len, data.Length) };
                if (r.Byte() != 5) return null;
                // 平台、产品、版本、子版本，应用键字符串，公式选项
                r.Pos += 4;
                r.String();
                r.Byte();
                return "<math xmlns=\"http://www.w3.org/1998/Math/MathML\" display=\"block\">" + Row(Objects(r)) + "</math>";
            }
            catch (FormatException)
            {
                return null;
            }
        }

        // 读一列对象直到 END（或数据结束）；LINE 记录成为一个节点，空行为 null
        private static List<string> Objects(Reader r)
        {
            var list = new List<string>();
            while (r.Pos < r.Len)
            {
                byte tag = r.Byte();
                switch (tag)
                {
                    case 0:
                        return list;
                    case 1:
                        list.Add((r.Byte() & 0x01) != 0 ? null : Row(Objects(r)));
                        break;
                    case 2:
                        list.Add(Char(r));
                        break;
                    case 3:
                        Template(r, list);
                        break;
                    case 8:
                        r.UInt();
                        r.Byte();
                        break;
                    case 10: case 11: case 12: case 13: case 14:
                        break;
                    case 0x11:
                        r.UInt();
                        r.String();
                        break;
                    case 0x12:
                        r.Byte();
                        r.Dims();
                        r.Dims();
                        int styles = r.Byte();
                        r.Pos += 2 * styles;
                        break;
                    case 0x13:
                        r.String();
                        break;
                    default:
                        // Any record not in the list ends the whole translation, and the catch in
                        // Translate returns null. MathType's own translators accept every valid
                        // MTEF record.
                        throw new FormatException("不支持的 MTEF 记录 " + tag);
                }
            }
            return list;
        }

        private static string Char(Reader r)
        {
            byte opt = r.Byte();
            byte fn = r.Byte();
            if ((opt & 0x20) != 0) throw new FormatException("没有 MTcode 的字符");
            string ch = SecurityElement.Escape(((char)r.UInt16()).ToString());
            if ((opt & 0x04) != 0) r.Pos += 1;
            if ((opt & 0x10) != 0) r.Pos += 2;
            // Embellishments such as accents and primes are skipped over and lost here. MathType's
            // MathML translators render them, for example as mover or a prime after the character.
            if ((opt & 0x01) != 0)
            {
                // 修饰记录：06 选项 类型，以 END 结束
                while (r.Byte() == 6) r.Pos += 2;
            }
            string tag;
            switch (fn)
            {
                case 0x81: case 0x8C: tag = "mtext"; break;
                case 0x88: tag = "mn"; break;
                case 0x86: case 0x8B: tag = "mo"; break;
                default: tag = char.IsLetter(ch[0]) ? "mi" : char.IsDigit(ch[0]) ? "mn" : "mo"; break;
            }
            string token = "<" + tag + ">" + ch + "</" + tag + ">";
            // 用户样式 1/2 只写出样式名，具体字形由调用方按公式的样式表决定
            if (fn == 0x89 || fn == 0x8A)
            {
                token = "<mstyle name=\"" + (fn == 0x89 ? "user1style" : "user2style") + "\" mathvariant=\"normal\">" + token + "</mstyle>";
            }
            return token;
        }

        private static void Template(Reader r, List<string> list)
        {
            if ((r.Byte() & 0x08) != 0) throw new FormatException("不支持带微调的模板");
            byte selector = r.Byte();
            if ((r.Byte() & 0x80) != 0) r.Byte();
            r.Byte();
            List<string> slots = Objects(r);
            // 27-29：下标、上标、上下标模板，第一行为下标，第二行为上标，作用于前一个对象
            if (selector >= 27 && selector <= 29)
            {
                string sub = slots.Count > 0 ? slots[0] : null;
                string sup = slots.Count > 1 ? slots[1] : null;
                string bas = "<mrow/>";
                if (list.Count > 0)
                {
                    bas = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                }
                if (sub != null && sup != null) list.Add("<msubsup>" + bas + sub + sup + "</msubsup>");
                else if (sub != null) list.Add("<msub>" + bas + sub + "</msub>");
                else list.Add("<msup>" + bas + (sup ?? "<mrow/>") + "</msup>");
            }
            else
            {
                // Fractions, radicals and other templates lose their structure here: their slots
                // run together as one row. MathType's MathML translators write mfrac, msqrt and
                // similar elements for them.
                list.Add(Row(slots));
            }
        }

        private static string Row(List<string> nodes)
        {
            var sb = new StringBuilder();
            int n = 0;
            foreach (string node in nodes)
            {
                if (node == null) continue;
                sb.Append(node);
                n++;
            }
            return n == 1 ? sb.ToString() : "<mrow>" + sb + "</mrow>";
        }
    }
}
