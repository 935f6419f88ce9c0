namespace PDFClient.Properties
{
    /// <summary>
    /// 主窗体按钮图片（PDFClient.Properties.Resources）
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("PDFClient.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static global::System.Drawing.Bitmap Get(string name) => (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);

        internal static global::System.Drawing.Bitmap login_exit => Get("login_exit");
        internal static global::System.Drawing.Bitmap login_help => Get("login_help");
        internal static global::System.Drawing.Bitmap 上下文查重 => Get("上下文查重");
        internal static global::System.Drawing.Bitmap 划词搜索 => Get("划词搜索");
        internal static global::System.Drawing.Bitmap 反馈 => Get("反馈");
        internal static global::System.Drawing.Bitmap 在线审校 => Get("在线审校");
        internal static global::System.Drawing.Bitmap 字词符号 => Get("字词符号");
        internal static global::System.Drawing.Bitmap 学科 => Get("学科");
        internal static global::System.Drawing.Bitmap 审校设置 => Get("审校设置");
        internal static global::System.Drawing.Bitmap 常见问题 => Get("常见问题");
        internal static global::System.Drawing.Bitmap 版本 => Get("版本");
        internal static global::System.Drawing.Bitmap 知识检查 => Get("知识检查");
        internal static global::System.Drawing.Bitmap 知识检索 => Get("知识检索");
        internal static global::System.Drawing.Bitmap 词库管理 => Get("词库管理");
        internal static global::System.Drawing.Bitmap 选择稿件 => Get("选择稿件");
        internal static global::System.Drawing.Bitmap 逻辑检查 => Get("逻辑检查");
    }
}
