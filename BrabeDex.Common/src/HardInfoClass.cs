/*
 * Reversible text encoding for the protocol plus MD5 helpers. Encrypt and Decrypt share one
 * repeating-key byte XOR, which undoes itself, with Base64 as the text form. Md5Encrypt gives
 * uppercase hex, and GetUniqueness feeds it machine facts to get a stable per-machine id.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BrabeDex.Common
{
    /// <summary>
    /// 协议所需的编码：登录时手机号、密码以此编码后发送和保存，网关（stubs/ReviewServer）用同一个类解开。
    /// Encrypt：UTF-8 字节与固定密钥逐字节异或后转 Base64；Decrypt 反之，输入无效时返回空串。
    /// </summary>
    public static class HardInfoClass
    {
        private static readonly byte[] _key = Encoding.ASCII.GetBytes("BrabeDex");

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // Null and empty both encode to an empty string, and decoding an empty string
                // gives empty back.
                return string.Empty;
            }
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
        }

        public static string Decrypt(string text)
        {
            try
            {
                // Only malformed Base64 is caught; bytes that are not valid UTF-8 decode to
                // replacement characters instead of failing.
                return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text ?? string.Empty)));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        public static string Md5Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
                {
                    // X2 writes two uppercase hex digits per byte, so the 16-byte hash becomes 32
                    // characters.
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 本机标识：机器名、处理器数与系统版本的 MD5。
        /// </summary>
        public static string GetUniqueness()
        {
            return Md5Encrypt(Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion.VersionString);
        }

        private static byte[] Xor(byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // The key repeats every _key.Length bytes; the array is changed in place and
                // returned, so Encrypt and Decrypt only pass in freshly made buffers.
                data[i] ^= _key[i % _key.Length];
            }
            return data;
        }
    }
}
