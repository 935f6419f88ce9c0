/*
 * Exposes the add-in's Ribbon to Office. It returns the menu XML built from the plugins and
 * forwards each callback named in that XML to the shared PluginRibbonContainer. Ribbon_Load hands
 * the IRibbonUI to PluginRibbon so that plugins can later refresh their controls.
 */
using System.Runtime.InteropServices;
using BrabeDex.Plugin.Core;
using Microsoft.Office.Core;

namespace BrabeDex.Main
{
    /// <summary>
    /// 加载项的Ribbon：界面XML由各插件菜单合成，回调名即菜单XML中写入的名称，全部交给PluginRibbonContainer。
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        public string GetCustomUI(string ribbonID)
        {
            // The XML is rebuilt from the plugin menus each time Office asks for it.
            return new PluginMenuContainer().InitMenu();
        }

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            PluginRibbon.RibbonUI = ribbonUI;
        }

        public stdole.IPictureDisp FindImage(string imageId)
        {
            return PluginRibbonContainer.Instance.FindImage(imageId);
        }

        public bool GetVisible(IRibbonControl control)
        {
            // A null answer means no plugin gave a state for the control. It becomes false here,
            // and GetEnabled and GetPressed do the same, so such a control is hidden, disabled and
            // not pressed.
            return PluginRibbonContainer.Instance.GetVisible(control) ?? false;
        }

        public bool GetEnabled(IRibbonControl control)
        {
            return PluginRibbonContainer.Instance.GetEnabled(control) ?? false;
        }

        public bool GetPressed(IRibbonControl control)
        {
            return PluginRibbonContainer.Instance.GetPressed(control) ?? false;
        }

        public void OnClickButton(IRibbonControl control)
        {
            PluginRibbonContainer.Instance.OnClickButton(control);
        }

        public void OnClickToggleBotton(IRibbonControl control, bool pressed)
        {
            PluginRibbonContainer.Instance.OnClickToggleBotton(control, pressed);
        }
    }
}
