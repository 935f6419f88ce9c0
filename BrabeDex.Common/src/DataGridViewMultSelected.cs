/*
 * Writes a bool into column 0 of every row to mirror either the grid's selection or its current
 * row. When a header cell was supplied, it also keeps that header's checked flag in step.
 */
using System.Linq;
using System.Windows.Forms;

namespace BrabeDex.Common
{
    /// <summary>
    /// 结果表格的多选：勾选列（第0列）跟随选中行
    /// </summary>
    public class DataGridViewMultSelected
    {
        private readonly DataGridView _grid;
        private readonly DatagridViewCheckBoxHeaderCell _header;

        public DataGridViewMultSelected(DataGridView grid)
        {
            _grid = grid;
        }

        public DataGridViewMultSelected(DataGridView grid, DatagridViewCheckBoxHeaderCell header)
        {
            _grid = grid;
            _header = header;
        }

        /// <summary>
        /// Ctrl/Shift 点击后：勾选所有选中行，其余取消勾选
        /// </summary>
        public void SelectMultRows()
        {
            foreach (DataGridViewRow row in _grid.Rows)
                row.Cells[0].Value = row.Selected;
            // Ends any current edit so the written values are committed.
            _grid.EndEdit();
        }

        /// <summary>
        /// 上下键移到的行：只勾选该行，返回行号；不是上下键或没有当前行时返回 -1
        /// </summary>
        public int KeysSelected(KeyEventArgs e)
        {
            if ((e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) || _grid.CurrentRow == null)
                return -1;
            int index = _grid.CurrentRow.Index;
            foreach (DataGridViewRow row in _grid.Rows)
                row.Cells[0].Value = row.Index == index;
            if (_header != null)
                _header._checked = _grid.Rows.Count == 1;
            _grid.InvalidateRow(index);
            return index;
        }
    }
}
