/*
 * Opens a .docx package for writing with the Open XML SDK, drops each style whose id was already
 * seen earlier in the style part, and saves the part before the package closes.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace BrabeDex.Common
{
    /// <summary>
    /// 读取前整理docx副本
    /// </summary>
    public static class GeneralRepair
    {
        /// <summary>
        /// 去掉样式表中重复编号的样式（保留第一个），按编号查样式时不再出错
        /// </summary>
        public static void WordprocessingDocumentNormal(string path)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Open(path, true))
            {
                StyleDefinitionsPart part = package.MainDocumentPart.StyleDefinitionsPart;
                // A document without a style part is left untouched.
                if (part == null || part.Styles == null)
                    return;
                HashSet<string> ids = new HashSet<string>();
                // ToList takes a snapshot so removing styles does not disturb the enumeration.
                foreach (Style style in part.Styles.Elements<Style>().ToList())
                {
                    // HashSet.Add returns false for an id already seen, so only later duplicates
                    // go; styles with no id are kept.
                    if (style.StyleId != null && !ids.Add(style.StyleId.Value))
                        style.Remove();
                }
                part.Styles.Save();
            }
        }
    }
}
