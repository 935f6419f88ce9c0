namespace BrabeDex.Plugin.Journal.Properties
{
    /// <summary>
    /// 强类型资源类（与Resources.resx对应）。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BrabeDex.Plugin.Journal.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static System.Drawing.Bitmap Get(string name)
        {
            return (System.Drawing.Bitmap)ResourceManager.GetObject(name);
        }

        internal static System.Drawing.Bitmap Joneclick { get { return Get("Joneclick"); } }
        internal static System.Drawing.Bitmap Jmath { get { return Get("Jmath"); } }
        internal static System.Drawing.Bitmap jClear { get { return Get("jClear"); } }
        internal static System.Drawing.Bitmap jdictionary { get { return Get("jdictionary"); } }
        internal static System.Drawing.Bitmap Jfeedback { get { return Get("Jfeedback"); } }
        internal static System.Drawing.Bitmap jhistory { get { return Get("jhistory"); } }
        internal static System.Drawing.Bitmap Jimage { get { return Get("Jimage"); } }
        internal static System.Drawing.Bitmap Jlogin { get { return Get("Jlogin"); } }
        internal static System.Drawing.Bitmap Jmeta { get { return Get("Jmeta"); } }
        internal static System.Drawing.Bitmap Joutline { get { return Get("Joutline"); } }
        internal static System.Drawing.Bitmap JPagelement { get { return Get("JPagelement"); } }
        internal static System.Drawing.Bitmap Jref { get { return Get("Jref"); } }
        internal static System.Drawing.Bitmap Jreference { get { return Get("Jreference"); } }
        internal static System.Drawing.Bitmap Jset { get { return Get("Jset"); } }
        internal static System.Drawing.Bitmap Jsubject { get { return Get("Jsubject"); } }
        internal static System.Drawing.Bitmap Jupload { get { return Get("Jupload"); } }
        internal static System.Drawing.Bitmap Jwordic { get { return Get("Jwordic"); } }
        internal static System.Drawing.Bitmap Jrefonly { get { return Get("Jrefonly"); } }
        internal static System.Drawing.Bitmap jseq { get { return Get("jseq"); } }
        internal static System.Drawing.Bitmap JGB { get { return Get("JGB"); } }
        internal static System.Drawing.Bitmap Jlogout { get { return Get("Jlogout"); } }
        internal static System.Drawing.Bitmap Jrefdup { get { return Get("Jrefdup"); } }
        internal static System.Drawing.Bitmap next { get { return Get("next"); } }
        internal static System.Drawing.Bitmap pre { get { return Get("pre"); } }
        internal static System.Drawing.Bitmap delete { get { return Get("delete"); } }
        internal static System.Drawing.Bitmap Update { get { return Get("Update"); } }
        internal static System.Drawing.Bitmap 修改 { get { return Get("修改"); } }
        internal static System.Drawing.Bitmap 导出待修 { get { return Get("导出待修"); } }
        internal static System.Drawing.Bitmap 本机忽略 { get { return Get("本机忽略"); } }
        internal static System.Drawing.Bitmap 清除 { get { return Get("清除"); } }
        internal static System.Drawing.Bitmap 误报反馈 { get { return Get("误报反馈"); } }
        internal static System.Drawing.Bitmap 一致性检查 { get { return Get("一致性检查"); } }
        internal static System.Drawing.Bitmap 开始扫描 { get { return Get("开始扫描"); } }
        internal static System.Drawing.Bitmap 截图 { get { return Get("截图"); } }
        internal static System.Drawing.Bitmap 添加 { get { return Get("添加"); } }
        internal static System.Drawing.Bitmap _default { get { return Get("_default"); } }
        internal static System.Drawing.Bitmap 公式与编辑状态不一致 { get { return Get("公式与编辑状态不一致"); } }
        internal static System.Drawing.Bitmap 公示内容无法识别 { get { return Get("公示内容无法识别"); } }
        internal static System.Drawing.Bitmap 识别结果转化失败 { get { return Get("识别结果转化失败"); } }
    }
}
