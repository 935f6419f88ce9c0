/*
 * Shows a modal message dialog through one shared UIMessageForm, created on first use and reused
 * afterwards, with the caption read once from PluginName.
 */
using Logic.Properties;
using System.Windows.Forms;

namespace Logic
{
    public static class MessageBoxPC
    {
        private static string caption = BrabeDex.Common.PluginName._pluginName;

        private static UIMessageForm _messageBox = null;

        public static DialogResult Show(string text, 
            MessageBoxButtons buttons, 
            MessageBoxIcon icon,
            bool top = true)
        {
            if (_messageBox == null)
                _messageBox = new UIMessageForm();

            // Every setting is rewritten on each call, so no text, icon, buttons or top flag
            // carries over from the previous dialog.
            _messageBox.MsgText = text;
            _messageBox.MsgIcon = icon;
            _messageBox.MsgButtons = buttons;
            _messageBox.MsgTop = top;
            _messageBox.Text = caption;
            return _messageBox.ShowDialog();
        }
    }
}
