/*
 * Static helpers shared by the plugins: an assembly file check that sets the Security flag,
 * clearing the stored token on logout, version lookup, splitting '|' lists, CSV quoting and
 * locating text inside a Word range. ButtonReview is a static event, so a subscriber stays
 * attached until it removes itself, and OnButtonReview raises it with a null sender.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 版本号、列表拆分与插件间的事件
    /// </summary>
    public static class BaseClass
    {
        /// <summary>
        /// 免费的字词符号检查（由期刊插件订阅）
        /// </summary>
        public static event EventHandler ButtonReview;

        /// <summary>
        /// 审校前校验的程序集（本库）
        /// </summary>
        public static Assembly GetAssembly { get { return typeof(BaseClass).Assembly; } }

        /// <summary>
        /// 程序集已通过校验
        /// </summary>
        public static bool Security;

        /// <summary>
        /// 校验程序集：文件存在且带有加载证据；通过后不再重复校验（tip为true时未通过则提示）
        /// </summary>
        public static bool VerifySecurityEvidenceForIsolatedStorage(Assembly assembly, bool tip)
        {
            // Recomputed on every call, overwriting any earlier result; both the evidence and a
            // file at the assembly's location must be present.
            Security = assembly.Evidence != null && File.Exists(assembly.Location);
            if (!Security && tip)
                MessageBoxEx.Show("程序文件校验失败，请重新安装。", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, false);
            return Security;
        }

        public class LoginOutEventArgs : EventArgs
        {
            public bool IsLogin;

            public LoginOutEventArgs(bool isLogin)
            {
                IsLogin = isLogin;
            }
        }

        /// <summary>
        /// 退出登录时清除登录凭据
        /// </summary>
        public static void OnLoginOut(LoginOutEventArgs e)
        {
            // Only a logout (IsLogin false) clears the token; a login event leaves the settings
            // file untouched.
            if (!e.IsLogin)
                FileSetting.SetSetting("UserLogin", "AuthToken", "");
        }

        /// <summary>
        /// 客户端版本：插件主程序集的版本，没有时取启动程序的版本
        /// </summary>
        public static string GetClientVersion()
        {
            try
            {
                // Any failure reading the plugin DLL's version is swallowed and falls through to
                // the fallback below.
                string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PluginName._pluginDllName);
                if (File.Exists(dll))
                    return AssemblyName.GetAssemblyName(dll).Version.ToString();
            }
            catch { }
            // GetEntryAssembly is null when the process was started by unmanaged code, as in an
            // Office host, so this library's own version is used then.
            return (Assembly.GetEntryAssembly() ?? typeof(BaseClass).Assembly).GetName().Version.ToString();
        }

        /// <summary>
        /// 宿主程序版本（按钮检查时记在系统配置里）
        /// </summary>
        public static string GetAppVersion()
        {
            return FileSetting.GetSystemSetting("ApplicationVersion");
        }

        /// <summary>
        /// 拆分以“|”连接的列表
        /// </summary>
        public static List<string> GetError(string str)
        {
            if (string.IsNullOrEmpty(str))
                return new List<string>();
            // Empty segments are dropped: "a||b|" yields ["a", "b"], and null or empty input gives
            // an empty list.
            return new List<string>(str.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// 权限提示框中点击“字词符号检查”后执行免费检查
        /// </summary>
        public static void OnButtonReview()
        {
            ButtonReview?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// 标记范围中与 content 相同的部分：inside 为 true 时在范围内查找，否则整个范围须等于 content；找不到返回 null
        /// </summary>
        public static Word.Range ChageRange(Word.Document doc, Word.Range range, string content, bool inside)
        {
            string text = range.Text ?? "";
            // In exact mode the whole range text must match, giving offset 0. Example: a range
            // starting at 100 with text "the cat", content "cat" and inside true gives index 4 and
            // the range 104 to 107.
            int index = inside ? text.IndexOf(content, StringComparison.Ordinal) : (text == content ? 0 : -1);
            // An empty content would match at offset 0 and give an empty range, so null is
            // returned instead.
            if (string.IsNullOrEmpty(content) || index < 0)
                return null;
            object start = range.Start + index;
            object end = range.Start + index + content.Length;
            return doc.Range(ref start, ref end);
        }

        /// <summary>
        /// 把选中的内容显示出来（选中即滚动到可见处）
        /// </summary>
        public static void GetPositionForShowing(Word.Document doc, Word.Selection selection)
        {
            selection.Range.Select();
        }

        /// <summary>
        /// 文档的文件名（extension为false时不带扩展名），用于提交给服务端
        /// </summary>
        public static string GetDocxRealName(string fileName, bool extension)
        {
            return extension ? System.IO.Path.GetFileName(fileName) : System.IO.Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// CSV 字段：含逗号、引号或换行时加引号，引号双写
        /// </summary>
        public static string CsvString(string str)
        {
            str = str ?? "";
            if (str.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return str;
            return "\"" + str.Replace("\"", "\"\"") + "\"";
        }
    }
}
