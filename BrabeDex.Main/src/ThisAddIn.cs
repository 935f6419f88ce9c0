/*
 * Starts and stops the add-in. Word creates it with its Application and task pane collection, asks
 * it for the Ribbon object, and then calls ThisAddIn_Startup. Startup registers the plugins
 * through PluginManager, subscribes to six Word events and forwards each one to
 * PluginEventContainer, which calls every plugin in turn. Shutdown only forwards to the plugins.
 */
using System;
using System.IO;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using Founder.Proofread.Log;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Main
{
    /// <summary>
    /// 加载项入口：Word创建它并交给它Word对象和任务窗格集合。
    /// 启动时加载插件，并把Word事件交给各插件。
    /// </summary>
    public class ThisAddIn
    {
        private PluginApplication _pluginApplication;

        public ThisAddIn(Word.Application application, CustomTaskPaneCollection customTaskPanes)
        {
            Application = application;
            CustomTaskPanes = customTaskPanes;
        }

        public Word.Application Application { get; private set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        /// <summary>Word在启动事件前向加载项要Ribbon对象。</summary>
        public IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }

        public void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // These static names are set first, before PluginApplication is built and any plugin
            // is registered.
            PluginName._pluginName = "BrabeDex";
            PluginName._pluginDllName = Path.GetFileName(typeof(ThisAddIn).Assembly.Location);
            _pluginApplication = new PluginApplication(Application, CustomTaskPanes);
            // A failed registration is only logged, and startup goes on.
            if (!PluginManager.Register(_pluginApplication))
            {
                Logger.LogAppInfo("插件加载未全部成功。");
            }
            Application.DocumentOpen += doc => PluginEventContainer.DocumentOpen(doc);
            Application.DocumentChange += () => PluginEventContainer.DocumentChange();
            // The ref flags are passed through so that plugins can set cancel for Word.
            Application.DocumentBeforeSave += (Word.Document doc, ref bool saveAsUI, ref bool cancel) => PluginEventContainer.DocumentBeforeSave(doc, ref saveAsUI, ref cancel);
            Application.DocumentBeforeClose += (Word.Document doc, ref bool cancel) => PluginEventContainer.DocumentBeforeClose(doc, ref cancel);
            Application.WindowActivate += (doc, wn) => PluginEventContainer.Application_WindowActivate(doc, wn);
            Application.WindowDeactivate += (doc, wn) => PluginEventContainer.Application_WindowDeactivate(doc, wn);
            // Plugins get their Startup call only after the Word events have been wired up.
            PluginEventContainer.Startup(sender, e);
        }

        public void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            PluginEventContainer.Shutdown(sender, e);
        }
    }
}
