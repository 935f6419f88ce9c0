/*
 * Page-element pane: the base result pane with its check id fixed to PageElementCheck, so it lists
 * and reruns only that check.
 */
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 版面要素结果窗格
    /// </summary>
    public class PageElementCheckCtrl : CheckResultCtrl
    {
        public PageElementCheckCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton)
            : base(application, plugin, name, isToggleBotton, "PageElementCheck")
        {
        }
    }
}
