// Stand-in for the add-in runtime's task panes (Microsoft.Office.Tools): each pane shows its control in a window of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPane : IDisposable
    {
        private Form _form;
        private bool _visible;

        internal CustomTaskPane(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            Window = window;
            Width = control.Width;
            Height = control.Height;
        }

        public UserControl Control { get; private set; }
        public string Title { get; private set; }
        /// <summary>The document window the pane belongs to.</summary>
        public object Window { get; private set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// DockPosition and DockPositionRestrict are only stored, as are Width and Height after the
        /// first showing. The pane never docks and its window keeps its first size. In Office,
        /// setting these properties docks or resizes the pane at once.
        /// </summary>
        public MsoCTPDockPosition DockPosition { get; set; } = MsoCTPDockPosition.msoCTPDockPositionRight;
        public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }
        public event EventHandler VisibleChanged;

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                if (value)
                {
                    if (_form == null)
                    {
                        // The size is read only here and is raised to at least 200 by 300.
                        _form = new Form { Text = Title, Width = Math.Max(Width, 200), Height = Math.Max(Height, 300), ShowInTaskbar = false };
                        Control.Dock = DockStyle.Fill;
                        _form.Controls.Add(Control);
                        // 关闭窗口等于隐藏窗格
                        _form.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Visible = false; } };
                    }
                    _form.Show();
                }
                else if (_form != null)
                {
                    _form.Hide();
                }
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            if (_form != null)
            {
                _form.Controls.Clear();
                _form.Dispose();
                _form = null;
            }
            _visible = false;
        }
    }

    /// <summary>The add-in's panes, across all document windows.</summary>
    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        private readonly List<CustomTaskPane> _panes = new List<CustomTaskPane>();

        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var pane = new CustomTaskPane(control, title, window);
            _panes.Add(pane);
            return pane;
        }

        public bool Remove(CustomTaskPane customTaskPane)
        {
            customTaskPane.Dispose();
            return _panes.Remove(customTaskPane);
        }

        public IEnumerator<CustomTaskPane> GetEnumerator() { return _panes.ToList().GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
