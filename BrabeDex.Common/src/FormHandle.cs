/*
 * Small static helpers for forms and background work. UpdateVerInfo is process-wide state set by
 * LoginUpdateTip. The progress helpers compute integer percentages and stop reporting once
 * cancellation is pending.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace BrabeDex.Common
{
    /// <summary>
    /// 窗体辅助：升级提示、缩放系数、面板高度、后台任务进度
    /// </summary>
    public static class FormHandle
    {
        /// <summary>
        /// 登录后服务端给出的升级提示，非空时先提示升级
        /// </summary>
        public static string UpdateVerInfo = "";

        /// <summary>
        /// 登录返回 updateTip 为 1/true 时保存提示信息
        /// </summary>
        public static void LoginUpdateTip(JToken updateTip, JToken message)
        {
            string tip = updateTip == null ? "" : updateTip.ToString().ToLower();
            // Comparison is case-insensitive, so "True" counts; any other value, or a null
            // message, clears the stored tip.
            UpdateVerInfo = (tip == "1" || tip == "true") && message != null ? message.ToString() : "";
        }

        public static float ScaleY(Control control)
        {
            using (Graphics graphics = control.CreateGraphics())
            {
                // 96 DPI is the 100% baseline, so a 144 DPI screen gives 1.5.
                return graphics.DpiY / 96;
            }
        }

        /// <summary>
        /// 面板中控件所占的高度（最下方控件的底边）
        /// </summary>
        public static int GetPanelLocation(ref FlowLayoutPanel panel)
        {
            int bottom = 0;
            foreach (Control control in panel.Controls)
            {
                if (control.Bottom > bottom)
                    bottom = control.Bottom;
            }
            return bottom;
        }

        /// <summary>
        /// 报告进度，已取消时返回false
        /// </summary>
        public static bool ReportProgress(ref BackgroundWorker worker, int progress)
        {
            if (worker.CancellationPending)
                return false;
            // The worker must have WorkerReportsProgress enabled, or this call throws
            // InvalidOperationException.
            worker.ReportProgress(progress);
            return true;
        }

        /// <summary>
        /// 报告第i项（共n项）在from到to之间的进度
        /// </summary>
        public static bool CalcuWorkerProgress(ref BackgroundWorker worker, int i, int n, int from, int to)
        {
            // Integer math, multiplying first: item 3 of 10 between 20 and 80 gives 20 + 60*3/10 =
            // 38. When n is 0 the value to is reported, and a null worker counts as not cancelled.
            return worker == null || ReportProgress(ref worker, n == 0 ? to : from + (to - from) * i / n);
        }

        public static bool WordkerCancelled(ref BackgroundWorker worker)
        {
            return worker.CancellationPending;
        }
    }
}
