/*
 * Metadata-check pane: the base result pane with its check id fixed to MetaCheck, so it lists and
 * reruns only that check.
 */
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 元数据检查结果窗格
    /// </summary>
    public class MetaCheckCtrl : CheckResultCtrl
    {
        public MetaCheckCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton)
            : base(application, plugin, name, isToggleBotton, "MetaCheck")
        {
        }
    }
}
