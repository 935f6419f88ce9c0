using Microsoft.Office.Core;
using stdole;


namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 实现控制栏编辑调用,插件面板功能, 以及右键菜单功能.
    /// </summary>
    public interface IPluginRibbon
    {
        #region 控件Ribbon 接口
        /// <summary>
        /// 控件Ribbon图片查找.
        /// </summary>
        /// <param name="imageId">指定控件ID.</param>
        /// <returns></returns>
        IPictureDisp FindImage(string imageId);

        /// <summary>
        /// 控件Ribbon按钮是否可点击.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <returns>true:可以点击,false:无法点击.</returns>
        bool? GetEnabled(IRibbonControl control);

        /// <summary>
        /// 控件Ribbon按钮是否可显示.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <returns>true:可以显示,false:隐藏.</returns>
        bool? GetVisible(IRibbonControl control);

        /// <summary>
        /// 按下按钮是否可用.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <returns>true:可以处于按下状态,false:保持松开.</returns>
        bool? GetPressed(IRibbonControl control);

        /// <summary>
        /// 获取列表或者组合框条目个数(自定义目录树).
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <returns>条目个数.</returns>
        int GetItemCount(IRibbonControl control);

        /// <summary>
        /// 获取列表或者组合框条目列表.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <param name="index">条目索引.</param>
        /// <returns>获取条目名称.</returns>
        string GetItemLabel(IRibbonControl control, int index);

        /// <summary>
        /// 获取控制栏标题.标题值来源于Ribbon的label.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <returns>获取控制栏标题.</returns>
        string GetLabel(IRibbonControl control);

        /// <summary>
        /// 获取控制栏条目ID.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <param name="index">条目索引.</param>
        /// <returns>获取控制栏条目ID.</returns>
        string GetItemID(IRibbonControl control, int index);

        /// <summary>
        /// 获取列表或者组合框的索引.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <returns>列表或者组合框的索引.</returns>
        int GetSelectedItemIndex(IRibbonControl control);

        /// <summary>
        /// 动作出发调用此方法.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <param name="selectedId">点击编辑框返回的值.</param>
        /// <param name="selectedIndex">条目值.</param>
        void OnAction(IRibbonControl control, string selectedId, int selectedIndex);

        /// <summary>
        /// 按钮组-切换按钮.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        /// <param name="pressed">true:按下状态,/false：松开.</param>
        void OnClickToggleBotton(IRibbonControl control, bool pressed);

        /// <summary>
        /// 按钮.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        void OnClickButton(IRibbonControl control);

        /// <summary>
        /// 窗格启动器按钮.
        /// </summary>
        /// <param name="control">控制栏对象.</param>
        void OnClickDialogBoxLauncherBotton(IRibbonControl control);

        /// <summary>
        /// 设置控件的按下状态.
        /// </summary>
        /// <param name="controlId">控件控制ID.</param>
        /// <param name="state">控件按下状态.</param>
        void SetPressedState(string controlId, bool state);

        #endregion

        /// <summary>
        /// 强制Ribbon界面刷新,重新获取IPluginRibbon的初始化
        /// </summary>
        void Invalidate();

        /// <summary>
        /// 强制IPluginRibbon界面指定的ControlId刷新,重新获取IPluginRibbon的初始化
        /// </summary>
        void InvalidateControl(string controlId);
    }

}
