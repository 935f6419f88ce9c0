using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 上下文查重：文稿中再次出现的句子（5字以上）由审校服务找出，计为重复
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
            return new DupReview
            {
                ReviewSuccessed = true,
                DupNum = dup.Count(d => (int)d["baseSentence"] == 0),
                Difference = string.Join("\r\n", dup.Where(d => (int)d["baseSentence"] == 1).Select(d => (string)d["content"]))
            };
        }
    }
}
