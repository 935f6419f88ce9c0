/*
 * Outline-check pane: the base pane with id OutLineCheck, which makes LoadItems accept result
 * elements of any name.
 */
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 大纲检查结果窗格
    /// </summary>
    public class OutlineCheckCtrl : CheckResultCtrl
    {
        public OutlineCheckCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton)
            : base(application, plugin, name, isToggleBotton, "OutLineCheck")
        {
        }
    }
}
