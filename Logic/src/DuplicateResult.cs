/*
 * Turns the JSON duplicate-check detail for one file into PdfDupInfo records, stores them as a
 * JSON file, and later reads them back to build report entries. GetDupList relabels entries and
 * writes the file. DeserializePdfDup reloads it and deletes a file it cannot read. GetReportDatas
 * groups the flat list into one ReportData per base sentence with its duplicates attached, and
 * AnalyParaIndex rewrites nine-digit paragraph indexes in place.
 */
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Logic
{
    public class DuplicateResult
    {
        /// <summary>
        /// Labels indexed by position; in this class only the first two are read, to relabel
        /// entries.
        /// </summary>
        private readonly string[] percDes = new string[] { "基准句", "相同", "高", "中", "低" };

        public DuplicateResult()
        {

        }

        /// <summary>
        /// detail must be a JSON array of PdfDupInfo; entries whose percDes equals the first label
        /// get the second label, and the list is then written to dupFile.
        /// </summary>
        public void GetDupList(string detail, string dupFile)
        {
            List<PdfDupInfo> pdfDups = JsonConvert.DeserializeObject<List<PdfDupInfo>>(detail);

            foreach (var pdfDup in pdfDups)
            {
                if (pdfDup.percDes.Equals(percDes[0]))
                {
                    pdfDup.percDes = percDes[1];
                }
            }

            //序列化，以备查看
            SerializePdfDup(dupFile, pdfDups);
        }

        /// <summary>
        /// Overwrites path with the list as JSON; failures are logged and swallowed.
        /// </summary>
        public void SerializePdfDup(string path, List<PdfDupInfo> pdfDups)
        {
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Create))
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.Write(JsonConvert.SerializeObject(pdfDups));
                    Logger.LogAppInfo("文件保存成功");
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                Logger.LogAppInfo("文件保存失败");
            }
        }

        /// <summary>
        /// Returns an empty list for a missing, empty or malformed file; after a read error the
        /// file is deleted, so the next call does not try it again.
        /// </summary>
        public List<PdfDupInfo> DeserializePdfDup(string path)
        {
            List<PdfDupInfo> pdfDups = new List<PdfDupInfo>();
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open))
                using (StreamReader reader = new StreamReader(fs))
                {
                    pdfDups = JsonConvert.DeserializeObject<List<PdfDupInfo>>(reader.ReadToEnd()) ?? new List<PdfDupInfo>();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                Logger.LogAppInfo("读取文件失败");
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }

            return pdfDups;
        }

        /// <summary>
        /// Each entry with baseSentence 1 starts a new report and every other entry joins the
        /// report that is open, so [B1, d1, d2, B2, d3] gives B1 with d1 and d2, then B2 with d3;
        /// entries listed before the first base sentence also join B1.
        /// </summary>
        public List<ReportData> GetReportDatas(List<PdfDupInfo> pdfDups)
        {
            List<ReportData> reportDatas = new List<ReportData>();

            try
            {
                // First throws when no entry is a base sentence, and the catch then returns an
                // empty list; a later error returns the reports finished so far.
                PdfDupInfo pPdfDup = pdfDups.Where(p => 1 == p.baseSentence).ToList().First();
                // threshold is refPerc as a percentage rounded to a whole number, so "0.856" gives
                // 86.
                ReportData data = new ReportData()
                {
                    line = pPdfDup.pindex.ToString(),
                    page = pPdfDup.pageIndex.ToString(),
                    realityPage = "",
                    lookup = pPdfDup.pindex.ToString(),
                    raw = pPdfDup.content,
                    preContext = "",
                    postContext = "",
                    threshold = Convert.ToInt32(Math.Round(float.Parse(pPdfDup.refPerc) * 100)),
                };

                foreach (var pdfDup in pdfDups)
                {
                    if (1 == pdfDup.baseSentence && !pdfDup.Equals(pPdfDup))
                    {
                        reportDatas.Add(data);
                        data = new ReportData()
                        {
                            line = pdfDup.pindex.ToString(),
                            page = pdfDup.pageIndex.ToString(),
                            realityPage = "",
                            lookup = pdfDup.pindex.ToString(),
                            raw = pdfDup.content,
                            preContext = "",
                            postContext = "",
                            threshold = Convert.ToInt32(Math.Round(float.Parse(pdfDup.refPerc) * 100)),
                        };
                    }
                    else if (!pdfDup.Equals(pPdfDup))
                    {
                        DuplicateInfo dupInfo = new DuplicateInfo()
                        {
                            line = pdfDup.pindex.ToString(),
                            page = pdfDup.pageIndex.ToString(),
                            realityPage = "",
                            para = pdfDup.pindex.ToString(),
                            content = pdfDup.content,
                            preContext = "",
                            postContext = "",
                            threshold = Convert.ToInt32(Math.Round(float.Parse(pdfDup.refPerc) * 100)),
                        };
                        data.duplicateList.Add(dupInfo);
                    }
                }

                // Adds the last open report, which the loop itself never adds.
                reportDatas.Add(data);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return reportDatas;
        }

        /// <summary>
        /// 解析段落序号
        /// </summary>
        /// <param name="pdfDups"></param>
        public void AnalyParaIndex(ref List<PdfDupInfo> pdfDups)
        {
            // Only nine-digit indexes are rewritten, to their last three digits, so 123456007
            // becomes 7; indexes of any other length stay as they are.
            int num = pdfDups.Count;
            for (int i = 0; i < num; i++)
            {
                string stPara = pdfDups[i].pindex.ToString();
                try
                {
                    if (9 == stPara.Length)
                    {
                        string str = stPara.Substring(6, 3);
                        int tmp = 0;
                        if (int.TryParse(str, out tmp))
                        {
                            pdfDups[i].pindex = tmp;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }
    }
}
