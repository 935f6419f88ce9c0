using BrabeDex.Common;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 每日审校次数限制
    /// </summary>
    public class ReviewLimit
    {
        /// <summary>
        /// 当日剩余次数用完时提示并返回false；取不到次数时放行
        /// </summary>
        public bool GroupValidation(string buttonName, out bool click)
        {
            click = false;
            FileSetting.SetSetting("UserLogin", StringDefinition.LimitChars, "");
            UpdateSetting.GetUserReviewLimit();
            int remain;
            if (int.TryParse(FileSetting.GetSetting("UserLogin", StringDefinition.LimitChars), out remain) && remain < 1)
            {
                MessageBoxEx.Show("今日审校次数已用完，请明日再试。", MessageBoxButtons.OK, MessageBoxIcon.Information, true);
                return false;
            }
            return true;
        }
    }
}
