/*
 * Progress dialog bound to a BackgroundWorker: the worker's ProgressChanged drives the bar and
 * RunWorkerCompleted ends the dialog, while Cancel asks the user before requesting cancellation.
 * Completion can arrive before the form is shown, so Finish only records it in _done when hidden
 * and OnShown then closes the form at once. Both worker handlers are removed on completion.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace BrabeDex.Common
{
    /// <summary>
    /// 后台任务的进度窗口：显示进度，进度到100或任务结束时关闭；取消时先以Note询问
    /// </summary>
    public class ProcessForm : Form
    {
        private readonly BackgroundWorker _worker;
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 30 };
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Top, Height = 24 };
        private readonly Button _cancel = new Button { Text = "取消", Dock = DockStyle.Bottom };

        public string Note { get; set; }

        public string FormTitle
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        /// <summary>
        /// 当前进度（到100表示任务完成）
        /// </summary>
        public int ProgressValue { get { return _progress.Value; } }

        public void SetButtonVisible(bool visible)
        {
            _cancel.Visible = visible;
        }

        public ProcessForm(BackgroundWorker worker)
        {
            _worker = worker;
            Width = 360;
            Height = 140;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Controls.Add(_cancel);
            Controls.Add(_progress);
            Controls.Add(_title);
            // The form must be built before the worker starts, or early progress reports reach no
            // handler.
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            _cancel.Click += Cancel_Click;
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar.Value throws outside its 0–100 range, so reports such as 120 or -5 are
            // clamped.
            _progress.Value = System.Math.Max(0, System.Math.Min(100, e.ProgressPercentage));
            if (e.ProgressPercentage >= 100)
                Finish();
        }

        /// <summary>
        /// Set once the task is finished; read by OnShown.
        /// </summary>
        private bool _done;

        /// <summary>
        /// 任务在窗口显示前就已结束时，显示后立即关闭
        /// </summary>
        private void Finish()
        {
            _done = true;
            if (Visible)
                Close();
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            if (_done)
                Close();
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unhooking both handlers lets the worker be rerun without touching this form;
            // IsDisposed skips a form the user has already closed.
            _worker.ProgressChanged -= Worker_ProgressChanged;
            _worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
            if (!IsDisposed)
                Finish();
        }

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            // CancelAsync only sets a request flag the worker must poll, and throws unless
            // WorkerSupportsCancellation is true; the dialog stays open until completion closes
            // it.
            if (MessageBoxEx.Show(Note, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                _worker.CancelAsync();
        }
    }
}
