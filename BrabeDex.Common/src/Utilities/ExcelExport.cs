/*
 * Builds an .xlsx with the Open XML SDK: one worksheet per DataTable, a header row of column
 * names, then one row per data row. Every value is written as an inline string cell. TextCell
 * splits font-colour tags inside a value into separately coloured runs.
 */
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace BrabeDex.Common.Utilities
{
    /// <summary>
    /// 把表格写成 xlsx：每个 DataTable 一页，首行为列名；单元格中的 &lt;font color="AARRGGBB"&gt;…&lt;/font&gt; 写成带颜色的文字
    /// </summary>
    public static class ExcelExport
    {
        /// <summary>
        /// The colour must be exactly eight word characters; with the lazy body and Singleline, a
        /// match stops at the first closing tag even across line breaks.
        /// </summary>
        private static readonly Regex FontMark = new Regex("<font color\\s*=\\s*\"(\\w{8})\">(.*?)</font>", RegexOptions.Singleline);

        public static void CreateExcel(string path, DataTable[] tables, string[] sheetNames)
        {
            using (SpreadsheetDocument package = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbook = package.AddWorkbookPart();
                workbook.Workbook = new Workbook(new Sheets());
                for (int i = 0; i < tables.Length; i++)
                {
                    WorksheetPart sheetPart = workbook.AddNewPart<WorksheetPart>();
                    SheetData data = new SheetData();
                    data.Append(new Row(tables[i].Columns.Cast<DataColumn>().Select(c => TextCell(c.ColumnName))));
                    foreach (DataRow row in tables[i].Rows)
                        data.Append(new Row(row.ItemArray.Select(v => TextCell(v.ToString()))));
                    sheetPart.Worksheet = new Worksheet(data);
                    // A missing or empty name falls back to the 1-based position, e.g. the third
                    // table with only two names becomes Sheet3.
                    string name = i < sheetNames.Length && !string.IsNullOrEmpty(sheetNames[i]) ? sheetNames[i] : "Sheet" + (i + 1);
                    workbook.Workbook.Sheets.Append(new Sheet { Id = workbook.GetIdOfPart(sheetPart), SheetId = (uint)(i + 1), Name = name });
                }
                workbook.Workbook.Save();
            }
        }

        private static Cell TextCell(string text)
        {
            InlineString inline = new InlineString();
            int at = 0;
            foreach (Match m in FontMark.Matches(text))
            {
                if (m.Index > at)
                    inline.Append(new Run(new Text(text.Substring(at, m.Index - at)) { Space = SpaceProcessingModeValues.Preserve }));
                inline.Append(new Run(new RunProperties(new Color { Rgb = m.Groups[1].Value }), new Text(m.Groups[2].Value) { Space = SpaceProcessingModeValues.Preserve }));
                at = m.Index + m.Length;
            }
            // at == 0 only when nothing matched, so the whole text, even an empty one, becomes a
            // single run; otherwise only the tail after the last tag is added. Example: a<font
            // color="FFFF0000">b</font>c gives runs a, red b, c.
            if (at < text.Length || at == 0)
                inline.Append(new Run(new Text(text.Substring(at)) { Space = SpaceProcessingModeValues.Preserve }));
            return new Cell { DataType = CellValues.InlineString, InlineString = inline };
        }
    }
}
