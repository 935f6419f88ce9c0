/*
 * Converts a WMF equation file using one ConvertEquation, which is built from the constructor's
 * option and shared by every method. Each method wraps the source path in a new
 * EquationInputFileWMF and EquationOutputFileText, then calls Convert, ConvertTxt, ConvertData or
 * ConvertTxtAndData. MathML methods pass "MathML2 (DataObject).tdl" as the second output argument,
 * and MTEF methods pass an empty string. Methods that return results pass an empty destination
 * path.
 */
using System.Text;

namespace EquationConverter
{
    public class EquationConverter : System.IDisposable
    {
        private ConvertEquation ce;

        public EquationConverter(ushort option)
        {
            ce = new ConvertEquation(option);
        }

        public void WMFFileToMMLFile(string strSrcFile, string strDestFile)
        {
            ce.Convert(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText(strDestFile, "MathML2 (DataObject).tdl"));
        }

        public string WMFFileToMMLTxt(string strSrcFile)
        {
            return ce.ConvertTxt(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", "MathML2 (DataObject).tdl"));
        }

        public void WMFFileToMTEFFile(string strSrcFile, string strDestFile)
        {
            ce.Convert(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText(strDestFile, ""));
        }

        public string WMFFileToMTEFTxt(string strSrcFile)
        {
            return ce.ConvertTxt(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", ""));
        }

        public byte[] WMFFileToMTEFData(string strSrcFile)
        {
            return ce.ConvertData(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", ""));
        }

        public void WMFFileToMMLTxtAndMTEFData(string strSrcFile, out byte[] data, out string mml)
        {
            ce.ConvertTxtAndData(new EquationInputFileWMF(strSrcFile),  new EquationOutputFileText("", "MathML2 (DataObject).tdl"), out data, out mml);
        }

        #region IDisposable Members

        /// <summary>
        /// Drops the converter reference, forces two full collections and blocks until pending
        /// finalizers have run. Any conversion call after Dispose dereferences a null ce and throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            ce = null;
            System.GC.Collect();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        #endregion
    }
}
