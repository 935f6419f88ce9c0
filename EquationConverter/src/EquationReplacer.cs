using System;

namespace EquationConverter
{
    public class EquationReplacer : System.IDisposable
    {
        private ConvertEquation ce;

        public EquationReplacer(ushort option)
        {
            ce = new ConvertEquation(option);
        }

        public void ReplaceEquation(string strSrcFile,out string mml)
        {
            // The first pass applies only the shared replacements; its MathML and data are the
            // base that the other two passes refine.
            string[] abnormalreplace = new[] { "abnormalchar", "sub2", "sub" };
            // Each pass re-reads the source file, so the file must stay readable across all three
            // conversions.
            string[] mmlreplace = new[] { "abnormalchar", "sub2", "sub", "fontstylecharreplaceA" };
            string[] symbreplace = new[] { "abnormalchar", "sub2", "sub", "fontstylecharreplaceB" };
            byte[] n1; string mml1;
            ce.GetReplaceDataString(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", "MathML2 (DataObject).tdl"), abnormalreplace, out n1, out mml1);
            byte[] n2; string mml2;
            ce.GetReplaceDataString(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", "MathML2 (DataObject).tdl"), mmlreplace, out n2, out mml2);
            byte[] n3; string mml3;
            ce.GetReplaceDataString(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", "MathML2 (DataObject).tdl"), symbreplace, out n3, out mml3);
            // Style merging needs all three passes to have produced non-empty MathML; if any is
            // null or empty, mml1 is returned without it.
            if ((mml1 != null && mml1.Length > 0)
                && (mml2 != null && mml2.Length > 0)&& (mml3!= null && mml3.Length > 0))
            {
                MTMLHelper.GetOtherStyle(ref mml1, mml2, mml3);
            }
            // Self-defined styles are applied last, after GetOtherStyle has rewritten mml1, so
            // they act on the merged text.
            if ((n1 != null) && (mml1 != null && mml1.Length > 0))
            {
                MTMLHelper.Style4SelfDefine(n1, ref mml1);
            }
            mml = mml1;
            
        }

        #region IDisposable Members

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
