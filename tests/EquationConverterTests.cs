/*
 * Writes small WMF files to the temp folder, with or without a comment record carrying an MTEF
 * equation, and checks EquationConverter and EquationReplacer on them. The first test reads one
 * file three ways (MTEF bytes, MathML text, MathML file) and then repairs it. The second replaces
 * the tail of the MTEF to test one repair case. The third checks the empty results that a WMF
 * without an equation gives.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>WMF equation pictures to MathML / MTEF through EquationConverter and the SDK stand-in.</summary>
    public class EquationConverterTests
    {
        // MTEF 5：x 后用下标尺寸写 1（只靠尺寸的"假下标"）、全角＋（远东文本）、显式粗体字体的 a（16 位字位）、
        // 用户样式 1 的 c；EQN_PREFS 的样式表把 user1style 定为粗斜体。
        private static readonly byte[] Mtef = new byte[] { 5, 1, 0, 6, 0 }.Concat(Encoding.ASCII.GetBytes("Tests\0")).Concat(new byte[] {
            0,
            0x12, 0, 0, 1, 0x11, 0x0F, 12, 1, 0, 1, 0, 1, 2, 1, 2, 1, 0, 1, 0, 1, 1, 1, 0, 1, 3, 1, 0, 1, 0, 1, 0,
            1, 0, 2, 0, 0x83, (byte)'x', 0, 0x0B, 2, 0, 0x88, (byte)'1', 0, 0x0A, 2, 0, 0x8C, 0x0B, 0xFF })
            .Concat(Encoding.ASCII.GetBytes("\x13UNICODE\0\x11\x01Times\0\x08\x01\x01"))
            .Concat(new byte[] { 2, 0x10, 0x7F, (byte)'a', 0, (byte)'a', 0, 2, 0, 0x89, (byte)'c', 0, 0, 0 }).ToArray();

        // 最小的 WMF：文件头、（可选）装着 MTEF 的注释记录、结束记录
        private static string Wmf(byte[] mtef)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // The header takes 18 bytes: three shorts, an int, a short, an int and a short.
            w.Write((short)1); w.Write((short)9); w.Write((short)0x300); w.Write(0); w.Write((short)0); w.Write(0); w.Write((short)0);
            if (mtef != null)
            {
                byte[] data = Encoding.ASCII.GetBytes("Equation\0").Concat(BitConverter.GetBytes(mtef.Length)).Concat(mtef).ToArray();
                // The record size counts 16-bit words: the int size field (2), three shorts (3)
                // and the data rounded up to whole words. Example: 41 data bytes give 5 + 21 = 26
                // words, with one pad byte.
                w.Write(5 + (data.Length + 1) / 2); w.Write((short)0x0626); w.Write((short)15); w.Write((short)data.Length); w.Write(data);
                // An odd data length gets a pad byte, so the record ends on the word boundary its
                // size field promises.
                if (data.Length % 2 == 1) w.Write((byte)0);
            }
            w.Write(3); w.Write((short)0);
            // Each call writes a new file with a random name into the temp folder.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wmf");
            File.WriteAllBytes(path, ms.ToArray());
            return path;
        }

        [Fact]
        public void WmfEquation_ToMathMLAndMtef_AndStyleRepair()
        {
            string wmf = Wmf(Mtef);
            string mmlFile = Path.ChangeExtension(wmf, ".xml");
            string mml;
            using (var conv = new EquationConverter.EquationConverter(3))
            {
                // The MTEF read back from the WMF must be byte for byte the array put into the
                // comment record.
                Assert.Equal(Mtef, conv.WMFFileToMTEFData(wmf));
                mml = conv.WMFFileToMMLTxt(wmf);
                conv.WMFFileToMMLFile(wmf, mmlFile);
            }
            Assert.Contains("<mi>x</mi><mn>1</mn><mtext>＋</mtext><mi>a</mi>", mml);
            // The file written by WMFFileToMMLFile holds exactly the text that WMFFileToMMLTxt
            // returns.
            Assert.Equal(mml, File.ReadAllText(mmlFile));

            // 修复后：假下标变成下标模板，全角符号换成半角，显式粗体与用户样式得到 mathvariant
            string repaired;
            using (var rep = new EquationConverter.EquationReplacer(3)) rep.ReplaceEquation(wmf, out repaired);
            Assert.Equal("<math xmlns=\"http://www.w3.org/1998/Math/MathML\" display=\"block\"><mrow><msub><mi>x</mi><mn>1</mn></msub>"
                + "<mtext>+</mtext><mi mathvariant=\"bold\">a</mi><mstyle mathvariant=\"bold-italic\"><mi>c</mi></mstyle></mrow></math>", repaired);
        }

        [Fact]
        public void StyleRepair_KeepsTheExplicitItalic_OfTheCharacterAfterTheStyleByte()
        {
            // 显式字体样式改为斜体（样式字节 0x02 紧接着 7 的字符记录），其后是 z
            byte[] mtef = Mtef.Take(Mtef.Length - 15).Concat(new byte[] { 2, 2, 0x10, 0x7F, (byte)'7', 0, (byte)'7', 0, 2, 0x10, 0x7F, (byte)'z', 0, (byte)'z', 0, 0, 0 }).ToArray();
            string repaired;
            using (var rep = new EquationConverter.EquationReplacer(3)) rep.ReplaceEquation(Wmf(mtef), out repaired);
            Assert.Contains("<mtext>+</mtext><mn mathvariant=\"italic\">7</mn><mi mathvariant=\"italic\">z</mi>", repaired);
        }

        [Fact]
        public void WmfWithoutMtef_GivesEmptyResults()
        {
            string wmf = Wmf(null);
            using (var conv = new EquationConverter.EquationConverter(3))
            {
                // A WMF without the comment record gives an empty MathML string but null MTEF
                // data, and the replacer gives null as well.
                Assert.Equal("", conv.WMFFileToMMLTxt(wmf));
                Assert.Null(conv.WMFFileToMTEFData(wmf));
            }
            string mml;
            using (var rep = new EquationConverter.EquationReplacer(3)) rep.ReplaceEquation(wmf, out mml);
            Assert.Null(mml);
        }
    }
}
