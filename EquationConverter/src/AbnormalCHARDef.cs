/*
 * Lookup table of replacement byte pairs for equation character records. Each key and value is two
 * bytes, so a replacement keeps the record length unchanged. The static constructor fills DATA
 * once, before the class is first used.
 */
using System.Collections.Generic;

namespace EquationConverter
{
    /// <summary>
    /// 异常字符表：公式中用中文输入法录入的全角符号，替换为对应的半角符号。键与值都是 CHAR 记录里的
    /// 16 位 MTcode（低字节在前），长度相同，所以替换后记录长度不变。
    /// </summary>
    public static class AbnormalCHARDef
    {
        /// <summary>
        /// Public setter: callers can replace the whole list, and every later lookup then uses the
        /// new one.
        /// </summary>
        public static List<KeyValuePair<byte[], byte[]>> DATA { get; set; }

        static AbnormalCHARDef()
        {
            DATA = new List<KeyValuePair<byte[], byte[]>>
            {
                new KeyValuePair<byte[], byte[]>(new byte[] { 0x08, 0xFF }, new byte[] { 0x28, 0x00 }), //'（'
                new KeyValuePair<byte[], byte[]>(new byte[] { 0x09, 0xFF }, new byte[] { 0x29, 0x00 }), //'）'
                new KeyValuePair<byte[], byte[]>(new byte[] { 0x0B, 0xFF }, new byte[] { 0x2B, 0x00 }), //'＋'
                new KeyValuePair<byte[], byte[]>(new byte[] { 0x0C, 0xFF }, new byte[] { 0x2C, 0x00 }), //'，'
                new KeyValuePair<byte[], byte[]>(new byte[] { 0x1D, 0xFF }, new byte[] { 0x3D, 0x00 }), //'＝'
            };
        }
    }
}
