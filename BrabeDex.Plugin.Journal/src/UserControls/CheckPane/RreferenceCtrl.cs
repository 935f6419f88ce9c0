/*
 * Reference-check pane whose check id comes from the caller, so one class serves several reference
 * checks through the base pane.
 */
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 参考文献检查（参考文献、格式、引用、顺序、查重）结果窗格，id为所做的检查
    /// </summary>
    public class RreferenceCtrl : CheckResultCtrl
    {
        public RreferenceCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton, string id)
            : base(application, plugin, name, isToggleBotton, id)
        {
        }
    }
}
