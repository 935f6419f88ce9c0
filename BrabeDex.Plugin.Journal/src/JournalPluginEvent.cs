/*
 * Handles Word document events for the journal plugin and keeps the ribbon toggle buttons in step
 * with the open task panes. Opening a document registers for string messages from the MVVM Light
 * messenger and resets every pane-backed button to unpressed. A later message naming a document's
 * full path presses the buttons whose panes are visible in that document's window. Button state
 * lives in the shared static PluginRibbon._pressedState, keyed by each pane control's Tag, and
 * every change is followed by InvalidateControl so the ribbon redraws. Closing a document removes
 * its panes before the base close handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Office.Interop.Word;
using BrabeDex.BusinessLogic;
using BrabeDex.Plugin.Core;
using BrabeDex.Common;
using Founder.Proofread.Log;
namespace BrabeDex.Plugin.Journal
{
    public class JournalPluginEvent : PluginEvent
    {
        /// <summary>
        /// Kept as the concrete plugin type. The methods below reach the application through the
        /// inherited _plugIn instead.
        /// </summary>
        private JournalPlugIn _journalPlugIn;

        public JournalPluginEvent(JournalPlugIn plugIn)
            : base(plugIn)
        {
            _journalPlugIn = plugIn;
        }

        /// <summary>
        /// With Change, UpdateBtnStatus only resets buttons. With Close, it also removes panes
        /// whose window shows the active document.
        /// </summary>
        private enum FileStatus//文件状态
        {
            Close,//关闭
            Change, //改变
        }

        public override bool DocumentOpen(Document document)
        {

            // Unregistering first stops repeated opens from stacking registrations, so each
            // message calls NotificationFunc once.
            Messenger.Default.Unregister<string>(this, NotificationFunc);
            Messenger.Default.Register<string>(this, NotificationFunc);

            UpdateBtnStatus(FileStatus.Change);//处理菜单按钮
            return base.DocumentOpen(document);
        }

        private void UpdateBtnStatus(FileStatus fileStatus)
        {
            // Taking a ToList snapshot lets RemovePane run inside the loop without altering the
            // sequence being walked.
            List<Microsoft.Office.Tools.CustomTaskPane> paneList = _plugIn.GetApplication().CesApplication.Panes.ToList<Microsoft.Office.Tools.CustomTaskPane>();
            for (int i = 0; i < paneList.Count; i++)
            {
                Microsoft.Office.Tools.CustomTaskPane pane = paneList[i];
                // Each pane is handled in its own try, so an exception for one pane is logged and
                // the rest are still processed.
                try
                {
                    if (pane != null && pane.Control != null && pane.Control.Tag != null)
                    {
                        Window window = (Window)(pane.Window);//每一个窗口侧边栏
                        if (window != null)
                        {
                            // Every pane with a Tag and a window is marked unpressed, whatever
                            // document it belongs to.
                            PluginRibbon._pressedState[pane.Control.Tag.ToString()] = false;
                            _plugIn.GetRibbon().InvalidateControl(pane.Control.Tag.ToString());
                            if ((fileStatus == FileStatus.Close) && window.Document.FullName.Equals(_plugIn.GetApplication().CesApplication.Application.ActiveWindow.Document.FullName))
                            {
                                _plugIn.GetApplication().CesApplication.RemovePane(pane, window.Document.FullName);//销毁任务窗格
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }
        }

        /// <summary>
        /// The message text is compared with each pane window's document FullName. All buttons are
        /// reset first, then only the panes visible in the named document are pressed, so buttons
        /// for other documents stay unpressed.
        /// </summary>
        private void NotificationFunc(string nm)
        {
            UpdateBtnStatus(FileStatus.Change);
            foreach (Microsoft.Office.Tools.CustomTaskPane pane in _plugIn.GetApplication().CesApplication.Panes)
            {
                Window window = (Window)pane.Window;
                if (window != null && window.Document.FullName == nm && pane.Visible)
                {
                    PluginRibbon._pressedState[pane.Control.Tag.ToString()] = true;
                    _plugIn.GetRibbon().InvalidateControl(pane.Control.Tag.ToString());
                }
            }
        }

        public override bool DocumentChange()
        {
            // Applies only when the plugin name equals the given edition string and
            // IsWPSApplication reports the host. Panes of inactive documents are disabled before
            // the active document's panes are enabled, and then Activation is cleared.
            if ((PluginName._pluginName.Equals("方正审校(期刊版)")) && (BrabeDex.Common.WordProccess.IsWPSApplication(_plugIn.GetApplication().CesApplication.Application)))
            {
                _plugIn.GetApplication().CesApplication.DisableNoActiveDocPane();
                _plugIn.GetApplication().CesApplication.EnableActiveDocPane();
                _plugIn.GetApplication().CesApplication.Activation = false;
            }
            return base.DocumentChange();
        }

        public override bool DocumentBeforeClose(Document document, ref bool cancel)
        {
            try
            {
                // Pane removal has its own try, so a failure here is logged and the base close
                // handler still runs.
                _plugIn.GetApplication().CesApplication.RemoveDocPanes(document.FullName);
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            try
            {
                return base.DocumentBeforeClose(document, ref cancel);
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                // If the base handler throws, the error is logged and true is returned.
                return true;
            }
        }

        /// <summary>
        /// The window and selection handlers are overridden to do nothing.
        /// </summary>
        public override void WindowSelectionChange(Selection selection)
        {
        }

        public override void Application_WindowActivate(Document Doc, Window Wn)
        {
        }

        public override bool DocumentBeforeSave(Document document, ref bool saveAsUI, ref bool cancel)
        {
            // Saving is passed straight to the base handler.
            return base.DocumentBeforeSave(document, ref saveAsUI, ref cancel);
        }

        public override void Application_WindowSize(Document Doc, Window Wn)
        {
        }
        public override void Application_WindowDeactivate(Document Doc, Window Wn)
        {

        }
    }
}
