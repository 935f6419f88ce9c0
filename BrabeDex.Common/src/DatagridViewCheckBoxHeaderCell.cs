/*
 * Draws a checkbox centred over the normal header painting and flips the public _checked flag on
 * each click. OnCheckBoxClicked is raised with the new value before the grid is asked to repaint
 * the cell. DataGridViewMultSelected also writes _checked directly.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace BrabeDex.Common
{
    /// <summary>
    /// 带复选框的列头：点击复选框切换勾选并通知
    /// </summary>
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        public bool _checked;
        private Rectangle _box;

        public event CheckBoxClickedHandler OnCheckBoxClicked;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Size size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            // Centres the glyph: a 100-wide cell with a 13-wide glyph puts the box 43 pixels from
            // the cell's left edge.
            _box = new Rectangle(cellBounds.X + (cellBounds.Width - size.Width) / 2, cellBounds.Y + (cellBounds.Height - size.Height) / 2, size.Width, size.Height);
            CheckBoxRenderer.DrawCheckBox(graphics, _box.Location, _checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Any click on the header cell toggles the state; _box is only recorded during Paint
            // and is not tested here.
            _checked = !_checked;
            OnCheckBoxClicked?.Invoke(_checked);
            DataGridView?.InvalidateCell(this);
            base.OnMouseClick(e);
        }
    }
}
