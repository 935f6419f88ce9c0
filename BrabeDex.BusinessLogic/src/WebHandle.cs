using BrabeDex.Common;
using Founder.Proofread.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 在默认浏览器中打开按钮对应的网页：术语网站取系统配置 CheckWebUrlN + CheckWebSuffixN + 检索词，
    /// 其余为服务端（ReviewProperty/HttpHost）上的网页
    /// </summary>
    public class WebHandle
    {
        // 术语网站按钮 → 系统配置序号
        private static readonly Dictionary<string, string> Sites = new Dictionary<string, string>
        {
            { "btWebSearch1", "1" }, { "btWebSearch2", "2" }
        };

        // 服务端网页按钮 → 路径，检索词接在末尾
        private static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
        {
            { "btWordSea", "/web/knowledge/search?keyword=" },
            { "btHOnline", "/web/review" },
            { "btHWordManagement", "/web/wordStock" },
            { "btCommonFAQ", "/web/faq" },
            { "btOHelp", "/web/help" }
        };

        private readonly string _name;
        private readonly string _text;

        public WebHandle(string name, string text)
        {
            _name = name;
            _text = text;
        }

        /// <summary>
        /// 按钮对应的网址，content 为检索词（可为空）；未知按钮返回空串
        /// </summary>
        private string GetUrl(string content)
        {
            string word = Uri.EscapeDataString(content ?? string.Empty);
            if (Sites.ContainsKey(_name))
            {
                string url = FileSetting.GetSystemSetting("CheckWebUrl" + Sites[_name]);
                return string.IsNullOrEmpty(word) ? url : url + FileSetting.GetSystemSetting("CheckWebSuffix" + Sites[_name]) + word;
            }
            if (Pages.ContainsKey(_name))
            {
                string path = Pages[_name];
                return "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + path + (path.EndsWith("=") ? word : string.Empty);
            }
            return string.Empty;
        }

        public void Open(string content)
        {
            string url = GetUrl(content);
            if (string.IsNullOrEmpty(url))
            {
                Logger.LogAppInfo(string.Format("按钮“{0}”没有对应的网页。", _name));
                return;
            }
            try
            {
                Logger.LogAppInfo(string.Format("打开网页“{0}”：{1}", _text, url));
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                MessageBoxEx.Show(string.Format("无法打开浏览器，请手动访问“{0}”网页：\r\n{1}", _text, url), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
