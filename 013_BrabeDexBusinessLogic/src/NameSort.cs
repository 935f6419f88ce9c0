using BrabeDex.Plugin.Core;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 样式管理窗口
    /// </summary>
    public class NameSort : Form
    {
        private readonly IPluginApplication _application;

        public NameSort(IPluginApplication application)
        {
            _application = application;
            Text = "样式管理";
        }
    }
}
