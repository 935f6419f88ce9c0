/*
 * Task page of the PDF review client, showing a grid of review tasks mirrored from the shared
 * table in BasicHandle.DataHandle. A UI timer rebuilds the grid whenever the static _hasUpdateData
 * or _hasCreateData flags are set. The same timer hands unfinished tasks to a pool thread that
 * advances them through BasicDemand, and _isFollowing keeps at most one such pass running. Link
 * columns open results, the duplicate check or the report, or delete a task; they are filled only
 * for finished tasks.
 */
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using Logic;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PDFClient
{
    /// <summary>
    /// 主页面：审校任务信息
    /// </summary>
    public class MainView : Sunny.UI.UIPage
    {
        public delegate void DelegateResizeLogout(bool logout);
        /// <summary>
        /// 页面发现用户已退出时通知主窗体切换为未登录状态
        /// </summary>
        public event DelegateResizeLogout resizeLogoutChange;

        private readonly Label _lbInfo = new Label { Dock = DockStyle.Top, Height = 30, Font = new Font("微软雅黑", 9F), ForeColor = Color.DimGray };
        private readonly DataGridView dgvTask = new DataGridView
        {
            Name = "dgvTask", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = Color.White,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        // 每2秒查询一次未完成任务的状态
        private readonly System.Windows.Forms.Timer timerTask = new System.Windows.Forms.Timer { Interval = 2000 };
        /// <summary>
        /// Volatile because the pool thread clears the flag while the UI thread reads it.
        /// </summary>
        private volatile bool _isFollowing = false;
        /// <summary>
        /// Start of the current 15-second window. The pool thread updates it and copies it into
        /// DataHandle.SpacingTime.
        /// </summary>
        private DateTime _spacingTime = DateTime.Now;

        public MainView(MainMenus owner)
        {
            BackColor = Color.White;
            // 列名即任务表的列名；progress 由状态码得出
            string[,] columns = { { "file_name", "文件名" }, { "status", "状态" }, { "progress", "进度" }, { "operate", "审校项" }, { "start_time", "开始时间" },
                { "end_time", "结束时间" }, { "tips_info", "提示" }, { "mark", "审校结果" }, { "dup", "查重结果" }, { "report", "审校报告" }, { "delete", "删除" } };
            // Hidden key column at index 0. RefreshTask adds values in the order pri_id, then the
            // entries of columns.
            dgvTask.Columns.Add("pri_id", "pri_id");
            dgvTask.Columns["pri_id"].Visible = false;
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                // The first seven columns are text. mark, dup, report and delete are link columns,
                // which is what CellContentClick tests for.
                DataGridViewColumn column = i < 7 ? new DataGridViewTextBoxColumn() : new DataGridViewLinkColumn();
                column.Name = columns[i, 0];
                column.HeaderText = columns[i, 1];
                // One weight per entry of columns, in the same order, so the two lists must stay
                // the same length.
                column.FillWeight = new[] { 150, 70, 80, 160, 130, 130, 150, 70, 70, 70, 50 }[i];
                dgvTask.Columns.Add(column);
            }
            dgvTask.CellPainting += DgvTask_CellPainting;
            dgvTask.CellContentClick += DgvTask_CellContentClick;
            Controls.Add(dgvTask);
            Controls.Add(_lbInfo);

            timerTask.Tick += TimerTask_Tick;
            // The timer is not a child control, so it is disposed explicitly together with the
            // page.
            Disposed += (s, e) => timerTask.Dispose();
            // 启动时已登录：载入该用户保存的任务，未完成的继续
            if (!string.IsNullOrEmpty(FileSetting.GetSetting("UserLogin", "userName").Trim()))
            {
                LoginUserInitialization();
            }
            timerTask.Start();
        }

        /// <summary>
        /// 提交新任务前清除提示信息
        /// </summary>
        public void ClearInfo()
        {
            _lbInfo.Text = string.Empty;
        }

        /// <summary>
        /// 用户退出时清空任务列表
        /// </summary>
        public bool UserInitialization
        {
            set
            {
                // Only false has an effect: the table is cleared and the grid emptied. True does
                // nothing here.
                if (!value)
                {
                    BasicHandle.DataHandle.ClearData();
                    RefreshTask();
                }
            }
        }

        /// <summary>
        /// 登录后载入该用户保存的任务，并结束退出状态
        /// </summary>
        public void LoginUserInitialization()
        {
            BasicHandle.DataHandle.ChangeUserId = FileSetting.GetSetting("UserLogin", "userId");
            BasicHandle.DataHandle.Deserialize();
            BasicHandle._logoutUser = false;
            RefreshTask();
        }

        /// <summary>
        /// 刷新任务列表：结果列只在审校完成后可点
        /// </summary>
        private void RefreshTask()
        {
            try
            {
                dgvTask.Rows.Clear();
                // ToArray takes a snapshot of the rows before the grid is filled.
                foreach (DataRow row in BasicHandle.DataHandle.PdfTable.Rows.Cast<DataRow>().ToArray())
                {
                    // The raw state goes into the progress column as an int, which CellPainting
                    // needs in order to draw the bar.
                    int state = (int)row["current_state"];
                    bool done = state == 1700;
                    string tips = row["tips_info"].ToString();
                    // A non-empty tips_info is shown in place of error_message. The dup link needs
                    // both a finished task and a non-empty dup_path.
                    dgvTask.Rows.Add(row["pri_id"], row["file_name"], row["status"], state, row["operate"], row["start_time"], row["end_time"],
                        string.IsNullOrEmpty(tips) ? row["error_message"] : tips,
                        done ? row["mark"] : "", done && !string.IsNullOrEmpty(row["dup_path"].ToString()) ? row["dup"] : "",
                        done ? row["report"] : "", row["delete"]);
                }
            }
            catch (Exception ex)
            {
                // 后台线程正在改表，下次再刷新
                Logger.LogException(ex);
                // Setting the flag makes the next tick try the rebuild again.
                BasicHandle._hasUpdateData = true;
            }
        }

        /// <summary>
        /// 进度列：状态码 1XYY 的 YY 为进度，1700 为100，1800 失败不画
        /// </summary>
        private void DgvTask_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || dgvTask.Columns[e.ColumnIndex].Name != "progress" || !(e.Value is int))
            {
                return;
            }
            int state = (int)e.Value;
            // Example: 1435 gives 35%, 1700 gives 100%, and 1800 gives an empty bar with no text.
            int percent = state == 1700 ? 100 : state == 1800 ? 0 : state % 100;
            e.PaintBackground(e.CellBounds, true);
            // Inset 4 px horizontally and 6 px vertically, with width scaled by percent: a 108-px
            // cell at 50% gives (108 - 8) * 50 / 100 = 50 px.
            Rectangle bar = new Rectangle(e.CellBounds.X + 4, e.CellBounds.Y + 6, (e.CellBounds.Width - 8) * percent / 100, e.CellBounds.Height - 12);
            e.Graphics.FillRectangle(Brushes.LightGreen, bar);
            TextRenderer.DrawText(e.Graphics, state == 1800 ? "" : percent + "%", e.CellStyle.Font, e.CellBounds, Color.Black);
            // Handled suppresses the default drawing of the raw state number.
            e.Handled = true;
        }

        private void DgvTask_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Link cells stay blank for unfinished tasks, so a click on them does nothing.
            if (e.RowIndex < 0 || !(dgvTask.Columns[e.ColumnIndex] is DataGridViewLinkColumn) || string.IsNullOrEmpty(dgvTask[e.ColumnIndex, e.RowIndex].Value?.ToString()))
            {
                return;
            }
            string priId = dgvTask["pri_id", e.RowIndex].Value.ToString();
            // The task is looked up in the table by its key, because the grid holds only display
            // copies.
            DataRow row = BasicHandle.DataHandle.SelectRow(priId);
            if (row == null)
            {
                return;
            }
            BasicDemand basicDemand = new BasicDemand();
            switch (dgvTask.Columns[e.ColumnIndex].Name)
            {
                case "mark":
                    basicDemand.ShowMessage(row);
                    break;
                case "dup":
                    new DupCheck(row["dup_path"].ToString(), row["file_name"].ToString()).ShowDialog();
                    break;
                case "report":
                    FileOperation.OpenPdf(row["report_path"].ToString());
                    break;
                case "delete":
                    // 正在审校的任务同时通知服务端删除
                    basicDemand.DeleteTask(priId);
                    // After the service call the row is removed locally and the grid is rebuilt at
                    // once, not on the next tick.
                    BasicHandle.DataHandle.RemoveRow(priId);
                    RefreshTask();
                    break;
            }
        }

        /// <summary>
        /// 有数据变化时刷新列表；后台跟踪未完成的任务（上一轮未结束时跳过）
        /// </summary>
        private void TimerTask_Tick(object sender, EventArgs e)
        {
            // Flags are cleared before RefreshTask, so a failing refresh can set _hasUpdateData
            // again and get retried.
            if (BasicHandle._hasUpdateData || BasicHandle._hasCreateData)
            {
                BasicHandle._hasUpdateData = false;
                BasicHandle._hasCreateData = false;
                RefreshTask();
            }
            // While a pass is still running, this tick skips tracking; the refresh above has
            // already happened.
            if (_isFollowing)
            {
                return;
            }
            DataRow[] rows = BasicHandle.DataHandle.SelectUnfinishedRow();
            if (rows == null)
            {
                return;
            }
            // Row values are copied on the UI thread, so the background pass works on plain copies
            // instead of DataRows.
            var tasks = rows.Select(r => new { priId = r["pri_id"].ToString(), jobId = r["job_id"].ToString(), file = r["file_path"].ToString(),
                button = r["button_name"].ToString(), state = (int)r["current_state"] }).ToList();
            // Set before queuing, so the next tick cannot start a second pass.
            _isFollowing = true;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    BasicDemand basicDemand = new BasicDemand();
                    foreach (var task in tasks)
                    {
                        if (string.IsNullOrEmpty(task.jobId))
                        {
                            // 上传中：进度缓慢增长
                            basicDemand.TaskUpdate(task.priId, task.state, 35);
                        }
                        else
                        {
                            // Tasks with a job id are polled and advanced through TaskManage.
                            basicDemand.TaskManage(task.priId, task.jobId, task.file, task.button);
                        }
                    }
                    // 进度自动增长的计时每15秒重新开始
                    if (DateTime.Now.Subtract(_spacingTime).TotalSeconds > 15)
                    {
                        _spacingTime = DateTime.Now;
                        BasicHandle.DataHandle.SpacingTime = _spacingTime;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    // Cleared in finally, so an exception in one pass does not stop tracking for
                    // good.
                    _isFollowing = false;
                }
            });
        }
    }
}
