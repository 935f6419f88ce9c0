/*
 * Partial static class with error-report logging and a reader for the strictness setting.
 */
namespace BrabeDex.Common
{
    public static partial class MessageUtility
    {
        /// <summary>
        /// 错误报告：写入日志（show为true时同时提示用户），file为随报告附带的文件
        /// </summary>
        public static void SendMailMethod(MessageData data, bool show = false, string file = "")
        {
            // The report and any attachment path only go to the application log here.
            Founder.Proofread.Log.Logger.LogAppInfo("错误报告：" + data + (string.IsNullOrEmpty(file) ? "" : " 附件：" + file));
            if (show)
                MessageBoxEx.Show(data.Function + "出错，已记录错误信息。", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, false);
        }

        /// <summary>
        /// 审校严格程度：H / M / L，未设置时为 M
        /// </summary>
        public static string GetStrictness()
        {
            string strictness = FileSetting.GetSetting("ReviewProperty", "strictness");
            // Any stored value other than H or L, including empty or lowercase, maps to M.
            return strictness == "H" || strictness == "L" ? strictness : "M";
        }
    }
}
