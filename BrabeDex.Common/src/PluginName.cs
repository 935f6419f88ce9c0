namespace BrabeDex.Common
{
    /// <summary>
    /// 插件名称，启动时由宿主设置
    /// </summary>
    public static class PluginName
    {
        /// <summary>
        /// 插件名称（窗体标题、我的文档下的配置目录名）
        /// </summary>
        public static string _pluginName = "BrabeDex";

        /// <summary>
        /// 插件主程序集文件名（相对于程序目录），在线升级读取其版本号
        /// </summary>
        public static string _pluginDllName = "BrabeDex.Main.dll";
    }
}
