using BrabeDex.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// PDF审校设置：审校项列表及其选中项
    /// </summary>
    public static class SettingFeature
    {
        /// <summary>
        /// 面板中选中（all为true时全部）复选框的名称，以“|”连接；没有时返回null
        /// </summary>
        public static string GetCheckTypes(FlowLayoutPanel panel, bool all)
        {
            List<string> names = panel.Controls.OfType<CheckBox>().Where(c => all || c.Checked).Select(c => c.Name).ToList();
            return names.Count == 0 ? null : string.Join("|", names);
        }

        /// <summary>
        /// 开始审校项：按结果显示顺序
        /// </summary>
        public static void GetPdfItems(out List<string> allTypesList, out List<string> typesList)
        {
            allTypesList = StringDefinition.resultWeight.OrderBy(w => w.Value).Select(w => w.Key).ToList();
            typesList = GetChecked(StringDefinition.PDFItemsCheckKey, allTypesList);
        }

        public static bool GetCharTypes(out List<string> allTypesList, out List<string> typesList)
        {
            return GetTypes("字符检查", StringDefinition.CharsCheckKey, out allTypesList, out typesList);
        }

        public static bool GetPoliticTypes(out List<string> allTypesList, out List<string> typesList)
        {
            return GetTypes("政治性错误检查", StringDefinition.PoliticsCheckKey, out allTypesList, out typesList);
        }

        public static bool GetKnowledgeTypes(out List<string> allTypesList, out List<string> typesList)
        {
            return GetTypes("知识检查", StringDefinition.KnowledgesCheckKey, out allTypesList, out typesList);
        }

        /// <summary>
        /// 全选框状态变化时同步面板中的复选框；check为true表示由子项引起，只复位标志
        /// </summary>
        public static void CheckChange(ref bool check, CheckBox box, FlowLayoutPanel panel)
        {
            if (check)
            {
                check = false;
                return;
            }
            foreach (CheckBox cbox in panel.Controls)
            {
                cbox.CheckState = box.Checked ? CheckState.Checked : CheckState.Unchecked;
            }
            check = false;
        }

        /// <summary>
        /// 某一结果列表（字符、政治性、知识）下的审校类型；返回是否全部选中
        /// </summary>
        private static bool GetTypes(string listName, string checkKey, out List<string> allTypesList, out List<string> typesList)
        {
            allTypesList = StringDefinition.reviewType
                .Where(t => StringDefinition.pdfReviewType.TryGetValue(t.Value, out string list) && list == listName)
                .Select(t => t.Key).ToList();
            typesList = GetChecked(checkKey, allTypesList);
            return allTypesList.All(typesList.Contains);
        }

        /// <summary>
        /// 用户保存的选中项，未设置时全部选中
        /// </summary>
        private static List<string> GetChecked(string checkKey, List<string> allTypesList)
        {
            string checkedTypes = FileSetting.GetUserCheckSetting("ReviewProperty", checkKey);
            if (string.IsNullOrEmpty(checkedTypes))
            {
                return new List<string>(allTypesList);
            }
            return checkedTypes.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
