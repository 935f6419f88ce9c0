using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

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
        /// 客户端版本：插件主程序集的版本，没有时取启动程序的版本
        /// </summary>
        public static string GetClientVersion()
        {
            try
            {
                string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PluginName._pluginDllName);
                if (File.Exists(dll))
                    return AssemblyName.GetAssemblyName(dll).Version.ToString();
            }
            catch { }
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
            return new List<string>(str.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// 权限提示框中点击“字词符号检查”后执行免费检查
        /// </summary>
        public static void OnButtonReview()
        {
            ButtonReview?.Invoke(null, EventArgs.Empty);
        }
    }
}
