using System.Windows.Forms;

namespace BrabeDex.Plugin.Core {
    /// <summary>
    /// Extended interface for members of a Custom Task Panes.
    /// </summary>
    public interface IPane {
        /// <summary>
        /// Called by the host application when it wants the pane to open itself.
        /// </summary>
        void Run();
    } 
}
