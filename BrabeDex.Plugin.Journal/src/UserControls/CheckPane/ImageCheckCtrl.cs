/*
 * Image-check pane: the base result pane with its check id fixed to ImageCheck, so it lists and
 * reruns only that check.
 */
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Journal.UserControls.CheckPane
{
    /// <summary>
    /// 图片检查结果窗格
    /// </summary>
    public class ImageCheckCtrl : CheckResultCtrl
    {
        public ImageCheckCtrl(IPluginApplication application, JournalPlugIn plugin, string name, bool isToggleBotton)
            : base(application, plugin, name, isToggleBotton, "ImageCheck")
        {
        }
    }
}
