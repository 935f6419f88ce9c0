/*
 * Helpers shared by the result panes: screen scaling for layout, and page and line lookup for
 * exporting marks. HasRealityPage decides whether PageRangeDict must also ask for the printed page
 * number. PageRangeDict fills dictionaries keyed by each range's start offset, which
 * GetContentPage later searches by offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 结果窗格共用：屏幕缩放与导出时的页码、行号
    /// </summary>
    public static class PaneCommon
    {
        /// <summary>
        /// 屏幕缩放百分比（96 DPI 为 100）
        /// </summary>
        public static float GetScaling()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Example: 144 DPI gives 150, 120 DPI gives 125.
                return g.DpiX / 96f * 100f;
            }
        }

        /// <summary>
        /// 文档的实际页码与顺序页码不同（页码重新编排过）
        /// </summary>
        public static bool HasRealityPage(Word.Document doc)
        {
            Word.Range content = doc.Content;
            // Both values are boxed page numbers at the document's end; they differ once numbering
            // restarts or starts at another value.
            return !Equals(content.get_Information(Word.WdInformation.wdActiveEndAdjustedPageNumber), content.get_Information(Word.WdInformation.wdActiveEndPageNumber));
        }

        /// <summary>
        /// 按标记起点记下行号与页码（最多 ExportLimit 个），按钮上显示进度
        /// </summary>
        public static bool PageRangeDict(Word.Document doc, List<Word.Range> ranges, ref Dictionary<int, int> lineDict, ref Dictionary<int, PageStruct> pageDict, ref Button button, bool hasReality)
        {
            try
            {
                // Null ranges are dropped before the limit, so at most ExportLimit (3000) real
                // ranges are measured; ranges sharing a start overwrite each other's entries.
                List<Word.Range> list = ranges.Where(r => r != null).Take(StringDefinition.ExportLimit).ToList();
                for (int i = 0; i < list.Count; i++)
                {
                    Word.Range range = list[i];
                    lineDict[range.Start] = Convert.ToInt32(range.get_Information(Word.WdInformation.wdFirstCharacterLineNumber));
                    int order = Convert.ToInt32(range.get_Information(Word.WdInformation.wdActiveEndPageNumber));
                    // Without renumbering the printed page equals the sequential one, which saves
                    // a second query per range.
                    int reality = hasReality ? Convert.ToInt32(range.get_Information(Word.WdInformation.wdActiveEndAdjustedPageNumber)) : order;
                    pageDict[range.Start] = new PageStruct { orderPage = order, realityPage = reality };
                    button.Text = string.Format("{0}/{1}", i + 1, list.Count);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Entries written before the failure stay in the dictionaries; the caller only
                // sees false.
                Founder.Proofread.Log.Logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 位置 start 所在的页：起点不超过 start 的最后一项的页码，没有时为 0
        /// </summary>
        public static int GetContentPage(Dictionary<int, int> pages, int start)
        {
            var before = pages.Where(p => p.Key <= start).ToList();
            // Example: keys 0→1, 500→2, 1200→3 and start 800 give 2; a start below every key gives
            // 0.
            return before.Count == 0 ? 0 : before.OrderBy(p => p.Key).Last().Value;
        }
    }
}
