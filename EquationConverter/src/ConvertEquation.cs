/*
 * Loads an equation through an EquationInput, optionally rewrites its MTEF bytes with MTEFHelper
 * passes, and converts it through the MathType SDK into text that is returned or written through
 * an EquationOutput. Each public entry point stores its input and output in m_ei and m_eo, then
 * calls a protected worker that reads those fields, so calls on one instance share that state.
 * Workers first call m_ei.Get and then m_ei.GetMTEF, then may call ConvertToOutput, which
 * initializes the SDK, sets up the translator, runs the transform and deinitializes. The replace
 * paths change m_ei.bMTEF and m_ei.iMTEF_Length before conversion, so the converted output
 * reflects the rewritten bytes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using MTSDKDN;

namespace EquationConverter
{
    class ConvertEquation
    {
        /// <summary>
        /// This wrapper is initialized and deinitialized around every conversion, while the
        /// transform calls themselves go through the shared MathTypeSDK.Instance.
        /// </summary>
        protected MTSDK m_sdk = new MTSDK();
        protected EquationInput m_ei;
        protected EquationOutput m_eo;
        /// <summary>
        /// This is passed unchanged as the first argument of MTXFormSetTranslatorMgn; the
        /// parameterless constructor uses 3.
        /// </summary>
        private UInt16 m_transoption;

        public ConvertEquation()
        {
            m_transoption = 3;
        }

        public ConvertEquation(UInt16 transoption)
        {
            m_transoption = transoption;
        }

        /// <summary>
        /// The result is true only when loading, conversion and m_eo.Put all succeed.
        /// </summary>
        public virtual bool Convert(EquationInput ei, EquationOutput eo)
        {
            m_ei = ei;
            m_eo = eo;
            return Convert();
        }

        public virtual string ConvertTxt(EquationInput ei, EquationOutput eo)
        {
            m_ei = ei;
            m_eo = eo;
            return ConvertTxt();
        }

        public virtual void ConvertTxtAndData(EquationInput ei, EquationOutput eo, out byte[] data, out string mml)
        {
            m_ei = ei;
            m_eo = eo;
            ConvertTxtAndData(out data, out mml);
        }

        public virtual byte[] ConvertData(EquationInput ei, EquationOutput eo)
        {
            m_ei = ei;
            m_eo = eo;
            return ConvertData();
        }

        /// <summary>
        /// Conversion is attempted whether or not Replace loaded or rewrote anything; if
        /// ConvertToOutput fails, the empty string is returned.
        /// </summary>
        public virtual string GetReplaceString(EquationInput ei, EquationOutput eo, string[] sType)
        {
            string sResult = "";
            m_ei = ei;
            m_eo = eo;
            Replace(sType);

            if (ConvertToOutput())
            {
                Console.WriteLine("Get equation String");
                sResult += m_eo.strEquation;
            }

            return sResult;
        }

        /// <summary>
        /// Both outputs stay null unless conversion succeeds; data then holds the rewritten MTEF
        /// and mml holds the converted text.
        /// </summary>
        public virtual void GetReplaceDataString(EquationInput ei, EquationOutput eo, string[] sType, out byte[] data, out string mml)
        {
            data = null;
            mml = null;
            m_ei = ei;
            m_eo = eo;
            Replace(sType);

            if (ConvertToOutput())
            {
                Console.WriteLine("Get equation String");
                // iMTEF_Length is kept equal to the rewritten array's length by each pass, so this
                // copies the whole current MTEF.
                data = new byte[m_ei.iMTEF_Length];
                Buffer.BlockCopy(m_ei.bMTEF, 0, data, 0, m_ei.iMTEF_Length);
                mml = m_eo.strEquation;
            }
        }

        /// <summary>
        /// The output is written through m_eo.Put only after a successful conversion.
        /// </summary>
        public virtual void GetReplaceFile(EquationInput ei, EquationOutput eo, string[] sType)
        {
            m_ei = ei;
            m_eo = eo;
            Replace(sType);

            if (ConvertToOutput())
            {
                Console.WriteLine("Write equation: {0}", m_eo.strFileName);
                m_eo.Put();
            }
        }

        /// <summary>
        /// Passes run in the order given in sType, so a name listed twice runs twice; unknown names
        /// are ignored. Any exception is logged and swallowed, leaving m_ei with the passes that
        /// finished before it.
        /// </summary>
        protected virtual void Replace(string[] sType)
        {
            try
            {
                if (m_ei.Get())
                {
                    Console.WriteLine("Get MTEF Replace()");

                    if (m_ei.GetMTEF())
                    {
                        Console.WriteLine("Get MTEF Replace() Done");

                        // The helper is initialized once with the bytes as loaded, before any pass
                        // rewrites them.
                        MTEFHelper.Initialize(m_ei.bMTEF);
                        foreach (string sReplaceType in sType)
                        {
                            switch (sReplaceType)
                            {
                                case "sub":
                                    // Two passes run, SUB2 first and then SUB on the result.
                                    SubStyle2Script(new[]{"SUB2","SUB"});
                                    break;
                                case "fontstylecharreplaceA":
                                    ExplictDefFontCharReplaceA();
                                    break;
                                case "fontstylecharreplaceB":
                                    ExplictDefFontCharReplaceB();
                                    break;
                                case "abnormalchar":
                                    AbnormalCharReplace();
                                    break;
                            }
                        }

                        Console.WriteLine("Get MTEF Replace() Function Done");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// For each record, the list is built from the current bytes and the rewritten array
        /// becomes the input for the next record, so the record order affects the result.
        /// </summary>
        private void SubStyle2Script(string[] sRecord)
        {
            foreach (string sSubRecord in sRecord)
            {
                List<MTEFHelper.StSubChar> validateList = new List<MTEFHelper.StSubChar>();
                MTEFHelper.FindSubStyleCharList(m_ei.bMTEF, validateList, sSubRecord);

                byte[] newMTEF;
                MTEFHelper.SubStyle2Script(m_ei.bMTEF, out newMTEF, validateList, sSubRecord);
                m_ei.bMTEF = newMTEF;
                // The length is updated together with the array because ConvertToOutput and the
                // copy steps read iMTEF_Length, not bMTEF.Length.
                m_ei.iMTEF_Length = newMTEF.Length;
            }
        }

        /// <summary>
        /// Variants A and B build the same candidate list and differ only in the MTEFHelper rewrite
        /// they apply.
        /// </summary>
        private void ExplictDefFontCharReplaceA()
        {
            List<MTEFHelper.StSeqChar> validateList = new List<MTEFHelper.StSeqChar>();
            MTEFHelper.FindExplictDefFontCharList(m_ei.bMTEF, validateList);

            byte[] newMTEF;
            MTEFHelper.ExplictDefFontCharReplaceA(m_ei.bMTEF, out newMTEF, validateList);
            m_ei.bMTEF = newMTEF;
            m_ei.iMTEF_Length = newMTEF.Length;
        }

        private void ExplictDefFontCharReplaceB()
        {
            List<MTEFHelper.StSeqChar> validateList = new List<MTEFHelper.StSeqChar>();
            MTEFHelper.FindExplictDefFontCharList(m_ei.bMTEF, validateList);

            byte[] newMTEF;
            MTEFHelper.ExplictDefFontCharReplaceB(m_ei.bMTEF, out newMTEF, validateList);
            m_ei.bMTEF = newMTEF;
            m_ei.iMTEF_Length = newMTEF.Length;
        }

        /// <summary>
        /// The finder fills pairs of byte arrays, which the rewrite helper then uses on the current
        /// MTEF.
        /// </summary>
        private void AbnormalCharReplace()
        {
            List<KeyValuePair<byte[], byte[]>> validateList = new List<KeyValuePair<byte[], byte[]>>();
            MTEFHelper.FindAbnormalCharList(m_ei.bMTEF, validateList);

            byte[] newMTEF;
            MTEFHelper.AbnormalCharReplace(m_ei.bMTEF, out newMTEF, validateList);
            m_ei.bMTEF = newMTEF;
            m_ei.iMTEF_Length = newMTEF.Length;
        }

        /// <summary>
        /// Returns the converted text, or an empty string if any of the three steps fails; nothing
        /// is written through m_eo here.
        /// </summary>
        protected virtual string ConvertTxt()
        {
            string resut = "";
            Console.WriteLine("Converting {0} to {1}", m_ei.ToString(), m_eo.ToString());
            Console.WriteLine("Get equation: {0}", m_ei.strFileName);

            if (m_ei.Get())
            {
                Console.WriteLine("Get MTEF ConvertTxt()");

                if (m_ei.GetMTEF())
                {
                    Console.WriteLine("Convert Equation");

                    if (ConvertToOutput())
                    {
                        Console.WriteLine("Write equation: {0}", m_eo.strFileName);

                        resut = m_eo.strEquation;
                    }
                }
            }

            Console.WriteLine("Convert finish");
            return resut;
        }

        /// <summary>
        /// No SDK transform runs here; the result is a copy of the loaded MTEF, or null if loading
        /// fails.
        /// </summary>
        protected virtual byte[] ConvertData()
        {
            byte[] data = null;
            Console.WriteLine("Converting {0} to {1}", m_ei.ToString(), m_eo.ToString());
            Console.WriteLine("Get equation: {0}", m_ei.strFileName);

            if (m_ei.Get())
            {
                Console.WriteLine("Get MTEF ConvertData()");
                if (m_ei.GetMTEF())
                {
                    data = new byte[m_ei.iMTEF_Length];
                    Buffer.BlockCopy(m_ei.bMTEF, 0, data, 0, m_ei.iMTEF_Length); 
                }
            }

            Console.WriteLine("Convert finish");

            return data;
        }

        /// <summary>
        /// data is filled as soon as the MTEF loads, so it can be non-null while mml stays null
        /// after a failed conversion.
        /// </summary>
        protected virtual void ConvertTxtAndData(out byte[] data, out string mml)
        {
            data = null;
            mml = null;
            Console.WriteLine("Converting {0} to {1}", m_ei.ToString(), m_eo.ToString());
            Console.WriteLine("Get equation: {0}", m_ei.strFileName);

            if (m_ei.Get())
            {
                Console.WriteLine("Get MTEF ConvertTxtAndData()");
                if (m_ei.GetMTEF())
                {
                    data = new byte[m_ei.iMTEF_Length];
                    Buffer.BlockCopy(m_ei.bMTEF, 0, data, 0, m_ei.iMTEF_Length); 

                    Console.WriteLine("Convert Equation");

                    if (ConvertToOutput())
                    {
                        Console.WriteLine("Write equation: {0}", m_eo.strFileName);

                        mml = m_eo.strEquation;
                    }
                }
            }

            Console.WriteLine("Convert finish");
        }

        /// <summary>
        /// The result is true only if Get, GetMTEF, ConvertToOutput and Put all succeed.
        /// </summary>
        protected virtual bool Convert()
        {
            bool bResult = false;
            Console.WriteLine("Converting {0} to {1}", m_ei.ToString(), m_eo.ToString());
            Console.WriteLine("Get equation: {0}", m_ei.strFileName);

            if (m_ei.Get())
            {
                Console.WriteLine("Get MTEF Convert()");

                if (m_ei.GetMTEF())
                {
                    Console.WriteLine("Convert Equation");

                    if (ConvertToOutput())
                    {
                        Console.WriteLine("Write equation: {0}", m_eo.strFileName);

                        if (m_eo.Put())
                        {
                            bResult = true;
                        }
                    }
                }
            }

            Console.WriteLine("Convert success: {0}\r\n", bResult.ToString());
            return bResult;
        }

        /// <summary>
        /// An empty or null translator name skips the call and counts as success; otherwise a zero
        /// return from the SDK means success.
        /// </summary>
        protected bool SetTranslator()
        {
            if (String.IsNullOrEmpty(m_eo.strOutTrans))
            {
                return true;
            }

            return MathTypeSDK.Instance.MTXFormSetTranslatorMgn(m_transoption, m_eo.strOutTrans) == 0;
        }

        /// <summary>
        /// Returns false if Init fails, the reset or translator setup fails, the transform returns
        /// non-zero, or an exception is thrown; exceptions are logged, not rethrown. DeInit is
        /// reached only when Init succeeds and no exception occurs.
        /// </summary>
        protected bool ConvertToOutput()
        {
            bool bResult = false;

            try
            {
                Console.WriteLine("sdkInitStart");

                if (!m_sdk.Init())
                {
                    return false;
                }

                Console.WriteLine("SetTranslator");
                // Because of short-circuit evaluation, the translator is set only after a
                // successful reset.
                if (MathTypeSDK.Instance.MTXFormResetMgn() == 0 && SetTranslator())
                {
                    Console.WriteLine("SetTranslator Success");

                    // The capacity comes from m_eo.GetLength for the current MTEF length, and the
                    // same number is passed as the buffer size to the transform.
                    int iLength = m_eo.GetLength(m_ei.iMTEF_Length);
                    StringBuilder strBuf = new StringBuilder(iLength);
                    MTAPI_DIMS MTAPIdims = new MTAPI_DIMS();
                    int iErr = MathTypeSDK.Instance.MTXFormEqnMgn(m_ei.iType, m_ei.iFormat, m_ei.bMTEF, m_ei.iMTEF_Length,
                        m_eo.iType, m_eo.iFormat, strBuf, iLength, m_eo.strFileName, ref MTAPIdims);

                    Console.WriteLine("MTXFormEqnMgn Finish");

                    if (iErr == 0)
                    {
                        Console.WriteLine("MTXFormEqnMgn Ok");
                        // strEquation changes only on success; after a failed transform it keeps
                        // whatever value it had before.
                        m_eo.strEquation = strBuf.ToString();
                        bResult = true;
                    }
                }

                // DeInit runs whether or not the reset, translator setup or transform succeeded.
                m_sdk.DeInit();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return bResult;
        }
    }
}
