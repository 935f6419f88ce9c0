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
        private readonly Word.Application _application;
        private readonly Word.Document _document;
        private readonly bool _isDoc;
        private readonly string _originFile;

        public DuplicateReview(Word.Application application, Word.Document document, bool isDoc, string originFile)
        {
            _application = application;
            _document = document;
            _isDoc = isDoc;
            _originFile = originFile;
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
