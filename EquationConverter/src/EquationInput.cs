/*
 * Reads an equation source and extracts its MTEF bytes for conversion. Callers run Get to load the
 * source, then GetMTEF to fill bMTEF and iMTEF_Length. The WMF reader walks the metafile records
 * until it finds a comment record holding the block.
 */
using System;
using System.IO;

namespace EquationConverter
{
    /// <summary>
    /// 公式输入：Get 读入来源，GetMTEF 从中取出 MTEF 数据（bMTEF/iMTEF_Length），交给 SDK 转换。
    /// </summary>
    abstract class EquationInput
    {
        public string strFileName;
        public byte[] bMTEF;
        public int iMTEF_Length;
        // 传给 SDK 的源类型与格式
        public short iType;
        public short iFormat;

        public abstract bool Get();

        public abstract bool GetMTEF();
    }

    /// <summary>
    /// WMF 公式图片：MTEF 放在一条 GDI 注释记录（META_ESCAPE，MFCOMMENT）里，注释内容为以 0 结尾的标识串、
    /// 32 位长度、MTEF 字节。没有这样的记录时 GetMTEF 返回 false。
    /// </summary>
    class EquationInputFileWMF : EquationInput
    {
        private byte[] m_wmf;

        public EquationInputFileWMF(string strFile)
        {
            strFileName = strFile;
        }

        public override bool Get()
        {
            if (!File.Exists(strFileName))
            {
                return false;
            }
            m_wmf = File.ReadAllBytes(strFileName);
            return true;
        }

        /// <summary>
        /// Get must have returned true first, otherwise m_wmf is null.
        /// </summary>
        public override bool GetMTEF()
        {
            int p = 0;
            // 可放置文件头（22 字节）
            if (m_wmf.Length >= 22 && BitConverter.ToUInt32(m_wmf, 0) == 0x9AC6CDD7)
            {
                p = 22;
            }
            // At least a full 18-byte standard header must follow, which also makes the
            // header-size read below in range.
            if (p + 18 > m_wmf.Length)
            {
                return false;
            }
            // 文件头长度以字为单位；之后每条记录：长度（字，32 位）、函数号（16 位）、参数
            p += BitConverter.ToUInt16(m_wmf, p + 2) * 2;
            // Each pass needs 10 bytes: size, function, and the escape's two 16-bit fields, which
            // are the escape number and the byte count.
            while (p + 10 <= m_wmf.Length)
            {
                // Record sizes are in 16-bit words and are doubled to get bytes. A record under 6
                // bytes, or function 0 (the end record), stops the walk; this also prevents
                // looping forever on a zero size.
                int size = (int)BitConverter.ToUInt32(m_wmf, p) * 2;
                int func = BitConverter.ToUInt16(m_wmf, p + 4);
                if (size < 6 || func == 0)
                {
                    break;
                }
                if (func == 0x0626 && BitConverter.ToUInt16(m_wmf, p + 6) == 15)
                {
                    int start = p + 10;
                    // The escape's byte count bounds the search and is clipped to the file length,
                    // so a truncated file is never read past its end.
                    int end = Math.Min(start + BitConverter.ToUInt16(m_wmf, p + 8), m_wmf.Length);
                    // IndexOf returns -1 when there is no terminator, which makes i 0 and fails
                    // the next test. Example: data starting at 100 with a 7-byte tag and its zero
                    // gives i = 108; the length is read from bytes 108 to 111 and the MTEF starts
                    // at 112.
                    int i = Array.IndexOf(m_wmf, (byte)0, start, end - start) + 1;
                    if (i > 0 && i + 4 <= end)
                    {
                        int len = BitConverter.ToInt32(m_wmf, i);
                        // A length that is not positive, or that exceeds what remains after the
                        // length field, is rejected, and the walk moves on to the next record.
                        if (len > 0 && len <= end - i - 4)
                        {
                            bMTEF = new byte[len];
                            Buffer.BlockCopy(m_wmf, i + 4, bMTEF, 0, len);
                            iMTEF_Length = len;
                            return true;
                        }
                    }
                }
                p += size;
            }
            return false;
        }
    }
}
