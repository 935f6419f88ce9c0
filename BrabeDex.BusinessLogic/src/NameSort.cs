using BrabeDex.Plugin.Core;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 样式管理窗口
    /// </summary>
    public class NameSort : Form
    {
        public NameSort(IPluginApplication application)
        {
            Text = "样式管理";
        }
    }
}
