// Stand-in for the BinAndWMF2MathML.exe tool: the equation picture (WMF) through EquationConverter, the OLE object's "Equation Native" stream through the MathType SDK, each to a MathML file.
using System;
using System.IO;
using System.Text;
using MTSDKDN;
using OpenMcdf;

namespace BinAndWMF2MathML
{
    public static class Program
    {
        /// <summary>
        /// 参数：WMF 文件、公式对象文件（OLE 复合文档）、两者的 MathML 输出文件、ProgID。失败时输出以 error 开头的一行。
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("error: usage BinAndWMF2MathML <wmf> <bin> <wmfMathML> <binMathML> [progId]");
                return 1;
            }
            int failed = 0;
            try
            {
                using (var converter = new EquationConverter.EquationConverter(3))
                {
                    converter.WMFFileToMMLFile(args[0], args[2]);
                    if (!File.Exists(args[2]))
                    {
                        Console.WriteLine("error: wmf has no equation: " + args[0]);
                        failed++;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
                failed++;
            }
            try
            {
                string mml = ObjectToMathML(args[1]);
                if (mml == null)
                {
                    Console.WriteLine("error: object has no equation: " + args[1]);
                    failed++;
                }
                else
                {
                    File.WriteAllText(args[3], mml, Encoding.UTF8);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
                failed++;
            }
            return failed;
        }

        // "Equation Native" 流：28 字节文件头（cbHdr、版本、剪贴板格式、MTEF 长度、保留字），其后为 MTEF
        private static string ObjectToMathML(string bin)
        {
            byte[] native;
            using (RootStorage root = RootStorage.OpenRead(bin))
            using (CfbStream stream = root.OpenStream("Equation Native"))
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                native = ms.ToArray();
            }
            int header = BitConverter.ToUInt16(native, 0);
            int length = Math.Min(BitConverter.ToInt32(native, 8), native.Length - header);
            byte[] mtef = new byte[length];
            Buffer.BlockCopy(native, header, mtef, 0, length);

            MathTypeSDK sdk = MathTypeSDK.Instance;
            if (sdk.MTAPIConnectMgn(0, 30) != 0)
                return null;
            try
            {
                MTAPI_DIMS dims = new MTAPI_DIMS();
                StringBuilder dst = new StringBuilder(length * 16 + 1024);
                if (sdk.MTXFormResetMgn() != 0 || sdk.MTXFormSetTranslatorMgn(3, "MathML2 (DataObject).tdl") != 0
                    || sdk.MTXFormEqnMgn(0, 0, mtef, length, 0, 0, dst, dst.Capacity, "", ref dims) != 0)
                    return null;
                return dst.ToString();
            }
            finally
            {
                sdk.MTAPIDisconnectMgn();
            }
        }
    }
}
