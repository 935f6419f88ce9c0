/*
 * Base class for plugins. Initialize keeps the host application, and the getters return whatever a
 * subclass has put into _event and _ribbon.
 */
namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 插件基类：保存宿主传入的应用程序，事件与Ribbon由子类创建。
    /// </summary>
    public abstract class Plugin : IPlugin
    {
        protected IPluginApplication _application;
        /// <summary>
        /// Stays null unless a subclass assigns it, and PluginEventContainer.Add skips a plugin
        /// whose event is null.
        /// </summary>
        protected IPluginEvent _event;
        protected IPluginRibbon _ribbon;

        public virtual void Initialize(IPluginApplication pluginApplication)
        {
            _application = pluginApplication;
        }

        public virtual IPluginApplication GetApplication()
        {
            return _application;
        }

        public virtual IPluginEvent GetEvent()
        {
            return _event;
        }

        public virtual IPluginRibbon GetRibbon()
        {
            return _ribbon;
        }
    }
}
