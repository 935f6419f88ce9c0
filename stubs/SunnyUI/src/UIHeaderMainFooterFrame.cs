// Stand-in for the SunnyUI header/main/footer window frame: a plain WinForms form with a header panel, a page area and a footer panel.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public enum UIStyle { Custom }

    public enum UIMenuStyle { Custom }

    /// <summary>页头导航栏</summary>
    public class UINavBar : Panel
    {
        public UIMenuStyle MenuStyle { get; set; }
        public UIStyle Style { get; set; }
    }

    /// <summary>带边框颜色的面板</summary>
    public class UIPanel : Panel
    {
        public UIStyle Style { get; set; }
        public Color FillColor { get => BackColor; set => BackColor = value; }
        public Color RectColor { get; set; } = Color.Gainsboro;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(RectColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }

    /// <summary>页面</summary>
    public class UIPage : UserControl
    {
    }

    public class UIHeaderMainFooterFrame : Form
    {
        private readonly Panel _main = new Panel { Dock = DockStyle.Fill };

        public UINavBar Header { get; } = new UINavBar { Dock = DockStyle.Top, Height = 115 };
        public UIPanel Footer { get; } = new UIPanel { Dock = DockStyle.Bottom, Height = 36 };

        public UIStyle Style { get; set; }
        public Color RectColor { get; set; }
        public Color TitleColor { get; set; } = Color.Gainsboro;
        public Color TitleForeColor { get; set; } = Color.Black;
        public bool ShowDragStretch { get; set; }
        public bool ShowRadius { get; set; }
        public bool ShowShadow { get; set; }

        public UIHeaderMainFooterFrame()
        {
            // 设计器按此字体缩放（AutoScaleDimensions）
            Font = new Font("微软雅黑", 12F);
            // 先加主区，停靠时最后排布，占据页头页脚之间的区域
            Controls.Add(_main);
            Controls.Add(Header);
            Controls.Add(Footer);
        }

        /// <summary>
        /// pageIndex is ignored here and every page is docked to fill the same main panel, unlike
        /// SunnyUI, which gives the page that index and holds each page in a tab of its own.
        /// </summary>
        public void AddPage(UIPage page, int pageIndex)
        {
            page.Dock = DockStyle.Fill;
            _main.Controls.Add(page);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // 标题栏画在窗体上边距内
            base.OnPaint(e);
            using (Brush back = new SolidBrush(TitleColor))
            using (Brush fore = new SolidBrush(TitleForeColor))
            {
                e.Graphics.FillRectangle(back, 0, 0, Width, Padding.Top);
                e.Graphics.DrawString(Text, Font, fore, 8, (Padding.Top - Font.Height) / 2);
            }
        }
    }
}
