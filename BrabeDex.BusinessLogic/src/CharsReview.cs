using BrabeDex.Common;
using Founder.Proofread.Log;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 字词符号、学术名词审校：文稿文字交审校服务，查到的每处文字（本机忽略的词条除外）加一个内容控件（Tag为结果命名空间，Title为逗号连接的检查类型），
    /// 并记入文档自定义XML（ReviewRoot下的Review节点：id为内容控件ID、inspectType、content）
    /// </summary>
    public class CharsReview
    {
        private readonly Word.Document _document;
        private readonly ReviewOptions _option;
        private readonly bool _oneClick;

        public CharsReview(Word.Application application, Word.Document document, ReviewOptions option, bool isDoc, string originFile, bool oneClick = false)
        {
            _document = document;
            _option = option;
            _oneClick = oneClick;
        }

        /// <summary>
        /// 审校类型：学术名词为一项；字词符号为设置中勾选的字词类型
        /// </summary>
        private string ReviewType()
        {
            if (_option.NameSpace.EndsWith("/subjectTerm"))
                return "学术名词";
            string types = FileSetting.GetSetting("ReviewProperty", StringDefinition.CharsCheckKey);
            return "字词符号|" + (string.IsNullOrEmpty(types) ? StringDefinition.checkReview : types);
        }

        public CurrentReviewInfo Review(string controlId)
        {
            CurrentReviewInfo info = new CurrentReviewInfo { IsContinueReview = _oneClick };
            string text = _document.Content.Text;
            JObject data = JournalReviewRequest.Review(ReviewType(), new List<string> { text });
            if (data == null)
                return info;

            // 先去掉上次的结果
            XmlNode tree = Utility.LoadDocCustomTree(_document, _option.NameSpace);
            foreach (Word.ContentControl cc in _document.ContentControls)
            {
                if (cc.Tag == _option.NameSpace)
                    cc.Delete(false);
            }
            tree.RemoveAll();

            List<string> errorTypes = new List<string>();
            HashSet<string> ignored = new HashSet<string>(IgnoreClass.LoadIgnoreWords().Rows.Cast<DataRow>().Select(r => r["type"] + "|" + r["words"]));
            Dictionary<string, Word.ContentControl> marks = new Dictionary<string, Word.ContentControl>();
            foreach (JProperty type in ((JObject)data["found"]).Properties())
            {
                int from = 0;
                foreach (string found in type.Value.Select(v => (string)v))
                {
                    int at = text.IndexOf(found, from, StringComparison.Ordinal);
                    if (at < 0)
                        at = text.IndexOf(found, StringComparison.Ordinal);
                    if (at < 0 || found.Length == 0)
                        continue;
                    from = at + found.Length;
                    if (ignored.Contains(type.Name + "|" + found))
                        continue;
                    // 同一处文字只加一个内容控件，Title 以逗号连接各类型
                    Word.ContentControl cc;
                    if (marks.TryGetValue(at + "," + from, out cc))
                        cc.Title += "," + type.Name;
                    else
                    {
                        object start = at, end = from;
                        object range = _document.Range(ref start, ref end);
                        cc = marks[at + "," + from] = _document.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText, ref range);
                        cc.Tag = _option.NameSpace;
                        cc.Title = type.Name;
                    }
                    XmlElement node = tree.OwnerDocument.CreateElement("Review", _option.NameSpace);
                    node.SetAttribute("id", cc.ID);
                    node.SetAttribute("inspectType", type.Name);
                    node.SetAttribute("content", found);
                    tree.AppendChild(node);
                    info.CurrentReivewErrorCount++;
                    if (!errorTypes.Contains(type.Name))
                        errorTypes.Add(type.Name);
                }
            }
            Utility.SaveReviewTreeToDocx(_document, tree.OwnerDocument.OuterXml, _option.NameSpace);
            _document.Save();
            WordProccess.ReviewErrorTypes = errorTypes;
            Logger.LogAppInfo(string.Format("{0}：{1}处", _option.Title, info.CurrentReivewErrorCount));
            info.IsReviewSuccess = true;
            info.IsSendReviewMessage = info.CurrentReivewErrorCount > 0;
            return info;
        }
    }
}
