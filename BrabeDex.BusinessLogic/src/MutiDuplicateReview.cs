using BrabeDex.Common;
using DocumentFormat.OpenXml.Packaging;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 批量查重：各稿件的文字导出为txt（每篇一份副本、另有合并的原文），交审校服务查重，明细存为JSON
    /// </summary>
    public class MutiDuplicateReview
    {
        public List<string> _docFullNames;
        public string _originTxtFile;
        public string _txtCopyFile;
        public string _jsonResultFile;

        public MutiDuplicateReview(List<string> docFullNames)
        {
            _docFullNames = docFullNames;
        }

        public DupReview Review()
        {
            string dir = Path.Combine(FileManager.GetTempFolder(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            List<string> texts = new List<string>();
            foreach (string doc in _docFullNames)
            {
                using (WordprocessingDocument package = WordprocessingDocument.Open(doc, false))
                {
                    texts.Add(string.Join("\r", package.MainDocumentPart.Document.Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Select(p => p.InnerText)));
                }
                File.WriteAllText(Path.Combine(dir, Path.GetFileNameWithoutExtension(doc) + ".txt"), texts.Last());
            }
            _txtCopyFile = dir;
            _originTxtFile = Path.Combine(dir, "origin.txt");
            File.WriteAllText(_originTxtFile, string.Join("\r\n", texts));
            JObject data = JournalReviewRequest.Review("docsim", texts);
            if (data == null)
                return new DupReview();
            JArray dup = (JArray)data["docsim"];
            _jsonResultFile = Path.Combine(dir, "result.json");
            File.WriteAllText(_jsonResultFile, dup.ToString());
            return new DupReview { ReviewSuccessed = true, DupNum = dup.Count(d => (int)d["baseSentence"] == 0) };
        }
    }
}
