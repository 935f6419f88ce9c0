/*
 * Base class for a plugin's Ribbon callbacks. The visible, enabled and pressed tables and the
 * IRibbonUI are static, so all plugin ribbons read and write the same state. The callbacks look a
 * control's Id up in these tables and return null when there is no usable entry. SetPressedState
 * and Pane_VisibleChanged change the pressed table and ask Office to redraw the control, which
 * only works after the add-in's onLoad has set RibbonUI. Images are kept per instance and
 * converted to IPictureDisp on request.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Founder.Proofread.Log;
using Microsoft.Office.Core;
using stdole;

namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 插件Ribbon基类：显示、可用、按下状态保存在共享表中（值可以是bool或"true"/"false"），
    /// 刷新通过宿主onLoad时交来的IRibbonUI完成。
    /// </summary>
    public class PluginRibbon : IPluginRibbon
    {
        public static Hashtable VisibleState = new Hashtable();
        public static Hashtable EnableState = new Hashtable();
        public static Hashtable _pressedState = new Hashtable();
        public static Hashtable _paneTitles = new Hashtable();
        /// <summary>
        /// Static, so each new PluginRibbon overwrites it with its own plugin.
        /// </summary>
        public static IPlugin _plugIn;
        /// <summary>宿主的Ribbon界面，由加载项的onLoad回调保存。</summary>
        public static IRibbonUI RibbonUI;
        /// <summary>
        /// Per instance, unlike the state tables. A subclass fills it in InitImages with Image
        /// values keyed by image id.
        /// </summary>
        protected Hashtable _images = new Hashtable();

        public PluginRibbon(IPlugin plugIn)
        {
            _plugIn = plugIn;
            // These virtual hooks run from the base constructor, before the subclass constructor
            // body. They must not depend on fields that body sets.
            InitVisibleState();
            InitEnableState();
            InitPressedState();
            InitImages();
            InitPaneTitles();
        }

        protected virtual void InitVisibleState() { }
        protected virtual void InitEnableState() { }
        protected virtual void InitPressedState() { }
        protected virtual void InitImages() { }
        protected virtual void InitPaneTitles() { }

        private static bool? StateOf(Hashtable table, string id)
        {
            // A null id or a missing key gives null, which the Ribbon callbacks turn into false.
            object value = id == null ? null : table[id];
            if (value == null)
                return null;
            bool state;
            if (value is bool)
                return (bool)value;
            // Strings are parsed without regard to case: "True" gives true, while "yes" gives
            // null.
            if (bool.TryParse(value.ToString(), out state))
                return state;
            return null;
        }

        public virtual IPictureDisp FindImage(string imageId)
        {
            // A missing id, or a value that is not an Image, gives null.
            Image image = _images[imageId] as Image;
            if (image == null)
                return null;
            try
            {
                return PictureConverter.ToPicture(image);
            }
            catch (Exception e)
            {
                // Conversion errors are logged and null is returned, so Office shows no image.
                Logger.LogException(e);
                return null;
            }
        }

        public virtual bool? GetEnabled(IRibbonControl control) { return StateOf(EnableState, control.Id); }
        public virtual bool? GetVisible(IRibbonControl control) { return StateOf(VisibleState, control.Id); }
        public virtual bool? GetPressed(IRibbonControl control) { return StateOf(_pressedState, control.Id); }
        public virtual int GetItemCount(IRibbonControl control) { return -1; }
        public virtual string GetItemLabel(IRibbonControl control, int index) { return null; }
        public virtual string GetLabel(IRibbonControl control) { return null; }
        public virtual string GetItemID(IRibbonControl control, int index) { return null; }
        public virtual int GetSelectedItemIndex(IRibbonControl control) { return -1; }
        public virtual void OnAction(IRibbonControl control, string selectedId, int selectedIndex) { }
        public virtual void OnClickToggleBotton(IRibbonControl control, bool pressed) { }
        public virtual void OnClickButton(IRibbonControl control) { }
        public virtual void OnClickDialogBoxLauncherBotton(IRibbonControl control) { }

        public virtual void SetPressedState(string controlId, bool state)
        {
            // Storing the state and then invalidating the control makes Office call GetPressed
            // again and show the new value.
            _pressedState[controlId] = state;
            InvalidateControl(controlId);
        }

        /// <summary>任务窗格显示/隐藏时，同步其按钮（控件Tag）的按下状态。</summary>
        protected virtual void Pane_VisibleChanged(object sender, EventArgs e)
        {
            Microsoft.Office.Tools.CustomTaskPane pane = sender as Microsoft.Office.Tools.CustomTaskPane;
            // The pane's control Tag holds the Ribbon button id. Panes without a Tag are ignored.
            if (pane != null && pane.Control != null && pane.Control.Tag != null)
                SetPressedState(pane.Control.Tag.ToString(), pane.Visible);
        }

        public virtual void Invalidate()
        {
            // Does nothing until Ribbon_Load has stored the IRibbonUI.
            if (RibbonUI != null)
                RibbonUI.Invalidate();
        }

        /// <summary>controlId为null时刷新全部控件。</summary>
        public virtual void InvalidateControl(string controlId)
        {
            if (controlId == null)
                Invalidate();
            else if (RibbonUI != null)
                RibbonUI.InvalidateControl(controlId);
        }

        /// <summary>
        /// Subclasses AxHost only to reach its protected static GetIPictureDispFromPicture.
        /// </summary>
        private class PictureConverter : AxHost
        {
            /// <summary>
            /// AxHost has no parameterless constructor, so an empty class id string is passed.
            /// </summary>
            private PictureConverter() : base(string.Empty) { }

            public static IPictureDisp ToPicture(Image image)
            {
                return (IPictureDisp)GetIPictureDispFromPicture(image);
            }
        }
    }
}
