// Stand-in for the SunnyUI line control: a plain WinForms control that draws a separator line and its text.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UILine : Control
    {
        public enum LineDirection { Horizontal, Vertical }

        public LineDirection Direction { get; set; }
        public Color FillColor { get => BackColor; set => BackColor = value; }
        public Color LineColor { get; set; } = Color.Gainsboro;
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }

        public UILine()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(LineColor))
            {
                if (Direction == LineDirection.Vertical)
                {
                    e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
                    return;
                }
                // A horizontal line runs along the top edge, with the text drawn over the whole
                // control, unlike SunnyUI, which centres the line and breaks it around the text.
                e.Graphics.DrawLine(pen, 0, 0, Width, 0);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
