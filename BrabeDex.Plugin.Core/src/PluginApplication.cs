/*
 * Wraps the Word Application and the add-in's CustomTaskPaneCollection so that plugins can add,
 * find, show, hide and remove task panes. Each pane is tied to a document window. Panes are
 * matched to documents by comparing the FullName of the window's document, obtained through DocOf.
 * Lookups by window use Word's ActiveWindow, and most methods that read it first check that a
 * document is open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 宿主Word及加载项的任务窗格；窗格按文档窗口区分。
    /// </summary>
    public class PluginApplication : IPluginApplication
    {
        private readonly CustomTaskPaneCollection _taskPanes;

        public PluginApplication(Word.Application application, CustomTaskPaneCollection taskPanes)
        {
            Application = application;
            _taskPanes = taskPanes;
        }

        public PluginApplication CesApplication { get { return this; } }

        public Word.Application Application { get; private set; }

        public IEnumerable<CustomTaskPane> Panes { get { return _taskPanes; } }

        /// <summary>在当前文档窗口中添加任务窗格。</summary>
        public CustomTaskPane AddPane(UserControl control, string title)
        {
            // The pane is attached to the active window only, so another window of the same
            // document gets no pane.
            return _taskPanes.Add(control, title, Application.ActiveWindow);
        }

        /// <summary>当前文档窗口中指定标题的任务窗格，没有时返回null。</summary>
        public CustomTaskPane GetPane(string title)
        {
            // With no document open there is no active window to match, so null is returned before
            // ActiveWindow is read.
            if (Application.Documents.Count == 0)
                return null;
            Word.Window window = Application.ActiveWindow;
            // Title and window must both match, and the first such pane wins if there are several.
            return _taskPanes.FirstOrDefault(p => p.Title == title && p.Window == window);
        }

        public void RemovePane(CustomTaskPane pane, string docFullName)
        {
            // The pane is removed only when it belongs to docFullName. A null pane is ignored.
            if (pane != null && DocOf(pane) == docFullName)
                _taskPanes.Remove(pane);
        }

        public void RemoveDocPanes(string docFullName)
        {
            // ToList takes a copy first, so the collection is not changed while it is being
            // enumerated.
            foreach (CustomTaskPane pane in _taskPanes.Where(p => DocOf(p) == docFullName).ToList())
                _taskPanes.Remove(pane);
        }

        /// <summary>移除已关闭文档的任务窗格。</summary>
        public void RemoveCloseDocPanes()
        {
            List<string> open = Application.Documents.Cast<Word.Document>().Select(d => d.FullName).ToList();
            // A pane whose window is not a Word window maps to null and is removed as well.
            foreach (CustomTaskPane pane in _taskPanes.Where(p => !open.Contains(DocOf(p))).ToList())
                _taskPanes.Remove(pane);
        }

        /// <summary>审校刷新窗格时置为true，文档切换后复位。</summary>
        public bool Activation { get; set; }

        /// <summary>隐藏非当前文档的任务窗格（WPS下窗格不随文档窗口切换）。</summary>
        public void DisableNoActiveDocPane()
        {
            string active = Application.Documents.Count == 0 ? null : Application.ActiveDocument.FullName;
            // With no document open, active is null, so every pane tied to a Word window is
            // hidden.
            foreach (CustomTaskPane pane in _taskPanes.Where(p => DocOf(p) != active))
                pane.Visible = false;
        }

        /// <summary>显示当前文档的任务窗格。</summary>
        public void EnableActiveDocPane()
        {
            if (Application.Documents.Count == 0)
                return;
            string active = Application.ActiveDocument.FullName;
            // Matching is by FullName, so the panes in every window of the active document are
            // shown.
            foreach (CustomTaskPane pane in _taskPanes.Where(p => DocOf(p) == active))
                pane.Visible = true;
        }

        /// <summary>当前文档窗口中已显示的任务窗格，没有时返回null。</summary>
        public CustomTaskPane PaneOpened()
        {
            if (Application.Documents.Count == 0)
                return null;
            Word.Window window = Application.ActiveWindow;
            return _taskPanes.FirstOrDefault(p => p.Visible && p.Window == window);
        }

        private static string DocOf(CustomTaskPane pane)
        {
            Word.Window window = pane.Window as Word.Window;
            // Returns null when the pane's window is not a Word.Window.
            return window == null ? null : window.Document.FullName;
        }
    }
}
