/*
 * Default event handler for a plugin. Every method does nothing, and the bool ones return true, so
 * PluginEventContainer counts the plugin as successful. A plugin overrides only the events it
 * needs, and keeps the plugin passed to the constructor in _plugIn.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 插件事件基类：默认什么都不做，返回true的事件表示成功。
    /// </summary>
    public class PluginEvent : IPluginEvent
    {
        protected IPlugin _plugIn;

        public PluginEvent(IPlugin plugIn)
        {
            _plugIn = plugIn;
        }

        /// <summary>
        /// Returning false from an override makes the container's combined result false without
        /// stopping the other plugins.
        /// </summary>
        public virtual bool Startup(object sender, EventArgs e) { return true; }
        public virtual bool Shutdown(object sender, EventArgs e) { return true; }
        public virtual bool DocumentOpen(Document document) { return true; }
        public virtual bool DocumentChange() { return true; }
        /// <summary>
        /// An override can set cancel. PluginEventContainer copies cancel back to Word after all
        /// plugins have run.
        /// </summary>
        public virtual bool DocumentBeforeSave(Document document, ref bool saveAsUI, ref bool cancel) { return true; }
        public virtual bool DocumentBeforeClose(Document document, ref bool cancel) { return true; }
        public virtual void WindowSelectionChange(Selection selection) { }
        public virtual void Application_WindowActivate(Document Doc, Window Wn) { }
        public virtual void Application_WindowBeforeRightClick(Selection Sel, ref bool Cancel) { }
        public virtual void Application_WindowBeforeDoubleClick(Selection Sel, ref bool Cancel) { }
        public virtual void RunShutcuts(int keyBoardValue) { }
        public virtual void HandMsg(int nIId, string param) { }
        public virtual void Application_WindowSize(Document Doc, Window Wn) { }
        public virtual void Application_WindowDeactivate(Document Doc, Window Wn) { }
    }
}
