using BrabeDex.Common;
using System;
using System.Linq;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校功能：按功能名取用户选中的审校类型（服务端类型名）与学科
    /// </summary>
    public class ReviewFeature
    {
        private readonly string _name;

        public ReviewFeature(string name)
        {
            _name = name;
        }

        public string GetReviewTypes(ReviewRegion region, out bool historyButtonsEnabled, bool isHistory, bool isPdf)
        {
            historyButtonsEnabled = false;
            string key = _name == "beginReviser" ? StringDefinition.CharsCheckKey
                : _name == "PoliticsCheck" ? StringDefinition.PoliticsCheckKey : StringDefinition.KnowledgesCheckKey;
            string types = FileSetting.GetUserCheckSetting("ReviewProperty", key);
            return string.Join("|", types.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(StringDefinition.reviewType.ContainsKey).Select(t => StringDefinition.reviewType[t]));
        }

        /// <summary>
        /// 选中的学科，每项前带分隔符
        /// </summary>
        public string GetSubject()
        {
            return string.Concat(FileSetting.GetUserCheckSetting("ReviewProperty", ChooseSubject.SubjectKey)
                .Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(id => "," + id));
        }
    }
}
