// Stand-in for the MathType SDK's equation typesetting: a LaTeX or MathML text becomes MTEF (one line of characters) and a picture of its text (WMF carrying the MTEF, GIF, EPS) or an equation on the clipboard (its picture and its object data).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using OpenMcdf;

namespace MTSDKDN
{
    static class EquationRenderer
    {
        /// <summary>
        /// 按目标写出公式：文件（格式 0=EPS、1=GIF、2=WMF）或剪贴板（图元文件格式为带 MTEF 的 WMF）
        /// </summary>
        public static int Render(byte[] src, int srcLen, short dstType, short dstFmt, string dstPath)
        {
            List<string> tokens = Tokens(Encoding.UTF8.GetString(src, 0, srcLen));
            if (tokens.Count == 0)
                return -1;
            string text = string.Concat(tokens);
            byte[] mtef = Mtef(tokens), wmf = Wmf(text, mtef);
            if (dstType == MathTypeSDK.TargetClipboard)
            {
                var data = new DataObject();
                data.SetData(DataFormats.MetafilePict, wmf);
                data.SetData("Embed Source", Storage(mtef));
                Clipboard.SetDataObject(data);
                return 0;
            }
            if (dstType != MathTypeSDK.TargetFile || string.IsNullOrEmpty(dstPath))
                return -1;
            switch (dstFmt)
            {
                case 0:
                    // The EPS holds only the plain text in Times-Roman, with a width of 8 points
                    // per character plus 8. MathType writes the typeset equation.
                    File.WriteAllText(dstPath, "%!PS-Adobe-3.0 EPSF-3.0\n%%BoundingBox: 0 0 " + (text.Length * 8 + 8) + " 20\n/Times-Roman findfont 12 scalefont setfont 4 6 moveto ("
                        + text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") show\nshowpage\n");
                    return 0;
                case 1:
                    using (Bitmap bitmap = Bitmap(text))
                        bitmap.Save(dstPath, ImageFormat.Gif);
                    return 0;
                case 2:
                    File.WriteAllBytes(dstPath, wmf);
                    return 0;
                default:
                    return -1;
            }
        }

        // LaTeX（$…$）按字母、数字串、命令、符号拆开，花括号与上下标记号不计；MathML 取各记号元素的文字
        private static List<string> Tokens(string text)
        {
            text = text.Trim();
            if (text.StartsWith("<"))
                return XElement.Parse(text).Descendants().Where(e => !e.HasElements && e.Name.LocalName.StartsWith("m")).Select(e => e.Value.Trim()).Where(v => v.Length > 0).ToList();
            // A ^ or _ is dropped rather than raising or lowering what follows, so $x^{2}$ gives
            // the tokens x and 2 on one line, where MathType sets 2 as a superscript. A command
            // such as \alpha stays as its own six characters.
            return Regex.Matches(text, @"\\[A-Za-z]+|[A-Za-z]|\d+|[^\s{}^_$]").Cast<Match>().Select(m => m.Value).ToList();
        }

        // MTEF 5：文件头、一行（LINE），每个字符一条 CHAR（字母为变量、数字为数字、其他为运算符字体）
        private static byte[] Mtef(List<string> tokens)
        {
            var mtef = new List<byte> { 5, 1, 0, 6, 0 };
            mtef.AddRange(Encoding.ASCII.GetBytes("BrabeDex\0"));
            mtef.AddRange(new byte[] { 0, 1, 0 });
            foreach (char c in string.Concat(tokens))
                mtef.AddRange(new byte[] { 2, 0, (byte)(char.IsLetter(c) ? 0x83 : char.IsDigit(c) ? 0x88 : 0x86), (byte)c, (byte)(c >> 8) });
            mtef.AddRange(new byte[] { 0, 0 });
            return mtef.ToArray();
        }

        // 公式对象的存储（OLE 复合文档）："Equation Native" 流为 28 字节文件头（cbHdr、版本、剪贴板格式、MTEF 长度、保留字）与 MTEF
        private static byte[] Storage(byte[] mtef)
        {
            byte[] native = new byte[28 + mtef.Length];
            native[0] = 28;
            BitConverter.GetBytes(mtef.Length).CopyTo(native, 8);
            mtef.CopyTo(native, 28);
            var ms = new MemoryStream();
            using (RootStorage root = RootStorage.Create(ms, OpenMcdf.Version.V3, StorageModeFlags.LeaveOpen))
            using (CfbStream stream = root.CreateStream("Equation Native"))
                stream.Write(native, 0, native.Length);
            return ms.ToArray();
        }

        // 可放置的 WMF：窗口范围、公式文字（TEXTOUT）、装着 MTEF 的注释记录
        private static byte[] Wmf(string text, byte[] mtef)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            short width = (short)(text.Length * 200 + 200);
            w.Write(0x9AC6CDD7); w.Write(0); w.Write((short)0); w.Write(width); w.Write((short)400); w.Write((short)1440); w.Write(0);
            byte[] head = ms.ToArray();
            ushort sum = 0;
            for (int i = 0; i < 20; i += 2)
                sum ^= BitConverter.ToUInt16(head, i);
            w.Write(sum);
            byte[] chars = Encoding.Default.GetBytes(text);
            byte[] comment = Encoding.ASCII.GetBytes("Equation\0").Concat(BitConverter.GetBytes(mtef.Length)).Concat(mtef).ToArray();
            int maxRecord = 5 + (Math.Max(chars.Length, comment.Length) + 1) / 2;
            w.Write((short)1); w.Write((short)9); w.Write((short)0x300); w.Write(0); w.Write((short)0); w.Write(maxRecord); w.Write((short)0);
            w.Write(5); w.Write((short)0x020B); w.Write((short)0); w.Write((short)0);
            w.Write(5); w.Write((short)0x020C); w.Write((short)400); w.Write(width);
            w.Write(6 + (chars.Length + 1) / 2); w.Write((short)0x0521); w.Write((short)chars.Length); w.Write(chars);
            if (chars.Length % 2 == 1) w.Write((byte)0);
            w.Write((short)300); w.Write((short)100);
            w.Write(5 + (comment.Length + 1) / 2); w.Write((short)0x0626); w.Write((short)15); w.Write((short)comment.Length); w.Write(comment);
            if (comment.Length % 2 == 1) w.Write((byte)0);
            w.Write(3); w.Write((short)0);
            byte[] wmf = ms.ToArray();
            BitConverter.GetBytes((wmf.Length - 22) / 2).CopyTo(wmf, 28);
            return wmf;
        }

        private static Bitmap Bitmap(string text)
        {
            var bitmap = new Bitmap(text.Length * 12 + 12, 24);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSerif, 12))
            {
                g.Clear(Color.White);
                g.DrawString(text, font, Brushes.Black, 4, 2);
            }
            return bitmap;
        }
    }
}
