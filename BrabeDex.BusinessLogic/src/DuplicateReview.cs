using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 上下文查重：文稿中再次出现的句子（不少于设置的查重字数）由审校服务找出，计为重复；基准句与重复句存入文档（checkId为DupCheck），供上下文查重窗格读取
    /// </summary>
    public class DuplicateReview
    {
        private readonly Word.Document _document;

        public DuplicateReview(Word.Application application, Word.Document document, bool isDoc, string originFile)
        {
            _document = document;
        }

        public DupReview Review()
        {
            JObject data = JournalReviewRequest.Review("docsim", new List<string> { _document.Content.Text });
            if (data == null)
                return new DupReview();
            JArray dup = (JArray)data["docsim"];
            StyleReview.SaveToDocument(_document, "DupCheck", dup.Select(d => new[] { "Review", (string)d["percDes"], (string)d["content"] }));
            return new DupReview
            {
                ReviewSuccessed = true,
                DupNum = dup.Count(d => (int)d["baseSentence"] == 0),
                Difference = string.Join("\r\n", dup.Where(d => (int)d["baseSentence"] == 1).Select(d => (string)d["content"]))
            };
        }
    }
}
