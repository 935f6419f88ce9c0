/*
 * Citation-check pane: the base result pane with its check id fixed to RefCheck, so it lists and
 * reruns only that check.
 */
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 引用检查结果窗格
    /// </summary>
    public class RefCtrl : CheckResultCtrl
    {
        public RefCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton)
            : base(application, plugin, name, isToggleBotton, "RefCheck")
        {
        }
    }
}
