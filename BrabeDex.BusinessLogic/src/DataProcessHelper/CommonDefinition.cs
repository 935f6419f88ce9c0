namespace BrabeDex.BusinessLogic.DataProcessHelper
{
    /// <summary>
    /// 审校树中的属性名
    /// </summary>
    public static class CommonDefinition
    {
        public const string InspectType = "inspectType";
    }
}
