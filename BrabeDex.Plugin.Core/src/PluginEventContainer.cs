/*
 * Fans each Word event out to the event objects of all registered plugins. Add collects a plugin's
 * IPluginEvent. Every forwarding method goes through Each, which calls the plugins in the order
 * they were added and ANDs their results.
 */
using System;
using System.Collections.Generic;
using Founder.Proofread.Log;
using Microsoft.Office.Interop.Word;

namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 事件容器：宿主的Word事件依次交给每个插件的IPluginEvent，某个插件出错只记录日志。
    /// </summary>
    public static class PluginEventContainer
    {
        private static readonly List<IPluginEvent> _events = new List<IPluginEvent>();

        public static void Add(IPlugin plugIn)
        {
            // Plugins without an event object are skipped. Adding the same plugin twice makes it
            // receive every event twice.
            IPluginEvent pluginEvent = plugIn.GetEvent();
            if (pluginEvent != null)
                _events.Add(pluginEvent);
        }

        private static bool Each(Func<IPluginEvent, bool> call)
        {
            bool result = true;
            // Iterates over a copy, so a handler that adds a plugin does not break the loop.
            foreach (IPluginEvent pluginEvent in _events.ToArray())
            {
                try
                {
                    // &= always evaluates the call, so every plugin runs even after one has
                    // returned false. With no plugins the result is true.
                    result &= call(pluginEvent);
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                    // An exception is logged and counts as a failure, and the loop goes on to the
                    // next plugin.
                    result = false;
                }
            }
            return result;
        }

        public static bool Startup(object sender, EventArgs e) { return Each(p => p.Startup(sender, e)); }
        public static bool Shutdown(object sender, EventArgs e) { return Each(p => p.Shutdown(sender, e)); }
        public static bool DocumentOpen(Document document) { return Each(p => p.DocumentOpen(document)); }
        public static bool DocumentChange() { return Each(p => p.DocumentChange()); }

        public static bool DocumentBeforeSave(Document document, ref bool saveAsUI, ref bool cancel)
        {
            // A lambda cannot capture ref parameters, so the values are copied into locals and
            // cancel is written back afterwards. All plugins share the same local, so a later
            // plugin sees the cancel value set by an earlier one.
            bool ui = saveAsUI, c = cancel;
            bool result = Each(p => p.DocumentBeforeSave(document, ref ui, ref c));
            cancel = c;
            return result;
        }

        public static bool DocumentBeforeClose(Document document, ref bool cancel)
        {
            bool c = cancel;
            bool result = Each(p => p.DocumentBeforeClose(document, ref c));
            cancel = c;
            return result;
        }

        /// <summary>
        /// The void window events always report true to Each, so only exceptions are logged.
        /// </summary>
        public static void Application_WindowActivate(Document Doc, Window Wn) { Each(p => { p.Application_WindowActivate(Doc, Wn); return true; }); }
        public static void Application_WindowDeactivate(Document Doc, Window Wn) { Each(p => { p.Application_WindowDeactivate(Doc, Wn); return true; }); }
    }
}
