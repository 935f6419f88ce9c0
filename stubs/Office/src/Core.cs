// Stand-in for Office core (Microsoft.Office.Core): the ribbon interfaces the host and the add-in share, and the task-pane dock enums.
namespace Microsoft.Office.Core
{
    /// <summary>The ribbon control handed to every callback; the host supplies it.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>The ribbon the host passes to onLoad; the add-in asks it to query its callbacks again.</summary>
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    /// <summary>Implemented by the add-in's ribbon object; the host asks it for the customUI XML.</summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionTop = 1,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }

    public enum MsoCTPDockPositionRestrict
    {
        msoCTPDockPositionRestrictNone = 0,
        msoCTPDockPositionRestrictNoChange = 1,
        msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3
    }
}
