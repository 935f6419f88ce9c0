/*
 * Provides MD5 hex digests of strings, files and byte arrays, plus a reversible numeric encoding
 * of strings keyed by a time string. StrEncrypt and StrDecrypt both draw per-character offsets
 * from GetTimeNum, so decoding needs the same updateTime used when encoding; BuildString is the
 * shared hex formatter for every digest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using FrameWork.Logging;
using System.IO;
namespace FrameWork.Common
{
    /// <summary>
    /// 加密类
    /// </summary>
    public class Encryption
    {
        /// <summary>
        /// 产生一个MD5格式的哈希码
        /// </summary>
        public static string Encrypt(string str)
        {
            MD5 md5 = MD5.Create();
            // The string is hashed through Encoding.Default, so the digest depends on the
            // platform's default encoding.
            return BuildString(md5.ComputeHash(Encoding.Default.GetBytes(str)));
        }

        #region 游戏字符串加密解密方法
        /// <summary>
        /// 加密字符串
        /// </summary>
        public static string StrEncrypt(string str, string updateTime)
        {
            string encode = "";
            if (string.IsNullOrEmpty(str))
            {
                return encode;
            }
            try
            {
                char[] tempChars = str.ToCharArray();
                for (int i = 0; i < tempChars.Length; i++)
                {
                    // For updateTime "123456" and index 1, GetTimeNum gives 642, so 'A' (65) at i
                    // = 0 becomes 65*1 + 642 + 0 = 707.
                    int timeNum = GetTimeNum(updateTime, i + 1);
                    // Numbers are concatenated with no separator; an exception returns whatever
                    // was built so far.
                    encode = encode + (tempChars[i] * (i + 1) + timeNum + i);
                }
            }
            catch (Exception)
            {
            }
            return encode;
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        public static string StrDecrypt(string str, string updateTime)
        {
            string decode = string.Empty;
            if (string.IsNullOrEmpty(str))
            {
                return decode;
            }
            try
            {
                // The character count is derived from updateTime's length, and each chunk is read
                // with the digit width of that position's timeNum.
                int decodeLen = str.Length / (updateTime.Length / 2);
                int tempInt = 0;
                char[] tempChars = new char[decodeLen];
                for (int i = 0; i < decodeLen; i++)
                {
                    int timeNum = GetTimeNum(updateTime, i + 1);
                    tempInt = int.Parse(str.Substring(timeNum.ToString().Length * i, timeNum.ToString().Length * (i + 1) - timeNum.ToString().Length * i));
                    // Undoes StrEncrypt's formula: 707 - 642 - 0 divided by 1 gives 65.
                    tempChars[i] = (char)((tempInt - timeNum - i) / (i + 1));
                }

                // Only set after the whole loop, so any parse or range failure returns an empty
                // string.
                decode = new string(tempChars);
            }
            catch (Exception)
            {
            }
            return decode;
        }

        /// <summary>
        /// 由时间字符串生成数字
        /// </summary>
        public static int GetTimeNum(string updateTime, int index)
        {
            int result = 0;
            string reverse = "";
            string tempTime = updateTime;
            int mod = index % tempTime.Length;
            // Rotates the string left by mod and drops the character at mod - 1; when mod is 0 the
            // string stays whole, e.g. "123456" at index 1 gives "23456".
            tempTime = tempTime.Substring(mod) + tempTime.Substring(0, mod - 1 < 0 ? 0 : mod - 1);
            // Reads every second character from the end, so "23456" yields "642".
            for (int i = tempTime.Length - 1; i >= 0; i -= 2)
            {
                reverse += tempTime.Substring(i, 1);
            }
            // A leading '0' becomes '8', so the parsed value keeps its digit count.
            reverse = reverse.ToCharArray()[0] == '0' ? "8" + reverse.Substring(1, reverse.Length - 1) : reverse;
            result = int.Parse(reverse);
            return result;
        }
        #endregion

        /// <summary>
        /// md5校验，用于客户端 与 资源服务器数据验证
        /// </summary>
        public static string md5(string fileName)
        {
            try
            {
                // A missing file gives an empty string, while a thrown exception is logged and
                // gives null.
                if (File.Exists(fileName) == false)
                {
                    return string.Empty;
                }
                MD5 md5 = MD5.Create();
                return BuildString(md5.ComputeHash(File.ReadAllBytes(fileName)));
            }
            catch (Exception ex)
            {
                List<ExceptionParemter> paras = new List<ExceptionParemter>();
                paras.Add(new ExceptionParemter("fileName", fileName));
                Log.Exception(ex, paras.ToArray());
            }

            return null;
        }

        /// <summary>
        /// md5校验，用于客户端 与 资源服务器数据验证
        /// </summary>
        public static string md5(byte[] bytes)
        {
            if (bytes == null)
            {
                // A null array is hashed as empty input rather than failing.
                bytes = new byte[0];
            }
            MD5 md5 = MD5.Create();
            return BuildString(md5.ComputeHash(bytes));
        }

        /// <summary>
        /// 创建MD5字符串
        /// </summary>
        private static string BuildString(byte[] bytes)
        {
            StringBuilder buildStr = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Two lowercase hex digits per byte, so a 16-byte MD5 digest becomes 32
                // characters.
                buildStr.Append(bytes[i].ToString("x2"));
            }
            return buildStr.ToString();
        }
    }
}
