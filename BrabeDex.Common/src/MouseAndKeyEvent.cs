using System.Windows.Forms;

namespace BrabeDex.Common
{
    /// <summary>
    /// 多选时按住的键
    /// </summary>
    public static class MouseAndKeyEvent
    {
        /// <summary>
        /// 按住 Ctrl 或 Shift
        /// </summary>
        public static bool Down()
        {
            return (Control.ModifierKeys & (Keys.Control | Keys.Shift)) != Keys.None;
        }
    }
}
