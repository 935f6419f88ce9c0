namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 管理菜单插件
    /// </summary>
    public interface IPluginMenu
    {
        /// <summary>
        /// 初始化菜单标签
        /// </summary>
        string InitMenu();

        /// <summary>
        /// 初始化菜单标签
        /// </summary>
        /// <param name="assName">当前加载的Assembly名称</param>
        string InitMenu(string assName);
    }
}
