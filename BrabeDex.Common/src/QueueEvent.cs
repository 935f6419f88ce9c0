/*
 * Static relay between panes: SelectNode raises NodeSelected with a null sender and the target
 * button id; with no subscribers nothing happens.
 */
using System;

namespace BrabeDex.Common
{
    /// <summary>
    /// 结果窗格间跳转：QueueFrm选中相邻检查时发出，Ribbon打开对应窗格
    /// </summary>
    public static class QueueEvent
    {
        public class NodeEventArgs : EventArgs
        {
            public string _buttonId;

            public NodeEventArgs(string buttonId)
            {
                _buttonId = buttonId;
            }
        }

        public static event EventHandler<NodeEventArgs> NodeSelected;

        public static void SelectNode(NodeEventArgs e)
        {
            NodeSelected?.Invoke(null, e);
        }
    }
}
