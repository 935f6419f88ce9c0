/*
 * Builds one MathML string from a WMF file by running ConvertEquation.GetReplaceDataString three
 * times, each time on fresh input and output objects and with a different list of replacement
 * names. The first pass supplies the base MathML and data. The other two supply style variants,
 * which MTMLHelper merges into the base before self-defined styles are applied.
 */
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
            // The three lists share the same first three names; mmlreplace and symbreplace each
            // add a different fourth name.
            string[] abnormalreplace = new[] { "abnormalchar", "sub2", "sub" };
            string[] mmlreplace = new[] { "abnormalchar", "sub2", "sub", "fontstylecharreplaceA" };
            string[] symbreplace = new[] { "abnormalchar", "sub2", "sub", "fontstylecharreplaceB" };
            byte[] baseData; string baseMml;
            ce.GetReplaceDataString(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", "MathML2 (DataObject).tdl"), abnormalreplace, out baseData, out baseMml);
            string styleAMml;
            // The data from the second and third passes is discarded; only baseData from the first
            // pass reaches Style4SelfDefine.
            ce.GetReplaceDataString(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", "MathML2 (DataObject).tdl"), mmlreplace, out _, out styleAMml);
            string styleBMml;
            ce.GetReplaceDataString(new EquationInputFileWMF(strSrcFile), new EquationOutputFileText("", "MathML2 (DataObject).tdl"), symbreplace, out _, out styleBMml);
            // Style merging needs all three passes to have produced non-empty MathML; if any is
            // null or empty, baseMml is returned without it.
            if ((baseMml != null && baseMml.Length > 0)
                && (styleAMml != null && styleAMml.Length > 0)&& (styleBMml!= null && styleBMml.Length > 0))
            {
                MTMLHelper.GetOtherStyle(ref baseMml, styleAMml, styleBMml);
            }
            // Self-defined styles are applied last, after GetOtherStyle has rewritten baseMml, so
            // they act on the merged text.
            if ((baseData != null) && (baseMml != null && baseMml.Length > 0))
            {
                MTMLHelper.Style4SelfDefine(baseData, ref baseMml);
            }
            mml = baseMml;
            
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
