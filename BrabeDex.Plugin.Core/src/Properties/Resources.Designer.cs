namespace BrabeDex.Plugin.Core.Properties
{
    /// <summary>
    /// 强类型资源类（与Resources.resx对应）。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BrabeDex.Plugin.Core.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap proof_Login_panel
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("proof_Login_panel", resourceCulture); }
        }

        internal static System.Drawing.Bitmap proof_update_png
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("proof_update_png", resourceCulture); }
        }

        internal static System.Drawing.Bitmap info
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("info", resourceCulture); }
        }

        internal static System.Drawing.Bitmap u18
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("u18", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 二维码
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("二维码", resourceCulture); }
        }
    }
}
