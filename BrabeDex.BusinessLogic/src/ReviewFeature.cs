using BrabeDex.Common;
using System;
using System.Collections.Generic;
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
            // 未保存设置时与审校设置窗体一样全部选中
            List<string> all, types;
            if (_name == "beginReviser") SettingFeature.GetCharTypes(out all, out types);
            else if (_name == "PoliticsCheck") SettingFeature.GetPoliticTypes(out all, out types);
            else SettingFeature.GetKnowledgeTypes(out all, out types);
            return string.Join("|", types.Where(StringDefinition.reviewType.ContainsKey).Select(t => StringDefinition.reviewType[t]));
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
