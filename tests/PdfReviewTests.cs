/*
 * Exercises the PDF review pipeline from queuing a file to its result files. Files go through
 * BasicDemand into BasicHandle.DataHandle.PdfTable, then through upload and job creation, state
 * polling with TaskManage, and deletion. Other tests cover reloading at start, state code updates
 * and duplicate result parsing. Each test starts from an empty table for the logged-in user and
 * writes its PDFs into its own temporary folder, which Dispose removes. Tests keep a DataRow and
 * watch its current_state column change as the code under test updates it. States are compared
 * numerically, so a later stage carries a larger code, for example 1237 before 1700.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrabeDex.Common;
using Logic;
using PDFClient;
using Xunit;

namespace Tests
{
    /// <summary>The PDF client's review pipeline through BasicDemand and DataHandle, against the gateway stand-in.</summary>
    public class PdfReviewTests : PdfServerTest
    {
        /// <summary>
        /// A new Guid per test instance keeps parallel or leftover runs from sharing files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "brabedex-tests", Guid.NewGuid().ToString("N"));

        public PdfReviewTests() : base("13800000003:pw3:王五", 10)
        {
            // The user id from the login response is set before ClearData, which then empties the
            // table the tests use.
            BasicHandle.DataHandle.ChangeUserId = (string)LogIn()["userId"];
            BasicHandle.DataHandle.ClearData();
            Directory.CreateDirectory(_dir);
        }

        public override void Dispose()
        {
            base.Dispose();
            BasicHandle.DataHandle.ClearData();
            // Deleting the folder can throw if a file is still held open. The error is swallowed
            // so that cleanup does not fail the test.
            try { Directory.Delete(_dir, true); } catch { }
        }

        /// <summary>A one-page PDF with a repeated sentence (docsim) and an open bracket (logicCheck).</summary>
        private string Pdf(string name)
        {
            string file = Path.Combine(_dir, name);
            // The first and third lines are identical and the second has an unclosed bracket. This
            // gives the one docsim hit and the one logicCheck hit that the result message is
            // expected to report.
            File.WriteAllBytes(file, ReviewGateway.ReviewRules.Pdf(new List<string> { "The same sentence, written out twice.", "A bracket (left open.", "The same sentence, written out twice." }));
            return file;
        }

        private static void WaitFor(Func<bool> done, bool pump = false)
        {
            // Polls every 50 ms for up to 60 seconds. With pump set, Application.DoEvents lets the
            // window's timers and grid updates run on this thread while it waits.
            for (DateTime end = DateTime.Now.AddSeconds(60); !done() && DateTime.Now < end; Thread.Sleep(50))
            {
                if (pump) Application.DoEvents();
            }
            // done is checked once more, so a timeout fails as an assertion instead of returning
            // quietly.
            Assert.True(done());
        }

        /// <summary>
        /// The cast expects the column to hold a boxed int.
        /// </summary>
        private static int State(DataRow row) => (int)row["current_state"];

        /// <summary>Queues a file, uploads it and creates its job, then follows it until the given state, as the window's timers do.</summary>
        private static DataRow Run(string file, int until)
        {
            var demand = new BasicDemand();
            demand.PDFReview("btRMult", "选择稿件", file);
            // Rows[0] relies on the table being empty before this call, as the constructor
            // ensures.
            DataRow row = BasicHandle.DataHandle.PdfTable.Rows[0];
            demand.UploadAndCreateThread();
            WaitFor(() => State(row) >= 1237);
            // Each TaskManage call moves the job on. This loop has no time limit of its own and
            // ends only when the state reaches until.
            while (State(row) < until)
            {
                demand.TaskManage(row["pri_id"].ToString(), row["job_id"].ToString(), file, "btRMult");
            }
            return row;
        }

        [Fact]
        public void QueuedPdf_IsFollowedByTheWindow_ToDoneWithItsResultFiles()
        {
            using (var main = new MainMenus())
            {
                main.Show();
                // The file is only queued here. The window's own timers upload it and follow it,
                // which is why the wait below pumps messages.
                new BasicDemand().PDFReview("btRMult", "选择稿件", Pdf("chapter.pdf"));
                DataRow row = BasicHandle.DataHandle.PdfTable.Rows[0];
                DataGridView grid = Find<DataGridView>(main, "dgvTask");
                WaitFor(() => grid.Rows.Count == 1 && "审校完成".Equals(grid["status", 0].Value), true);
                Assert.Equal(1700, State(row));
                Assert.Equal("审校报告", grid["report", 0].Value);
                Assert.Contains("逻辑检查1处、上下文查重1处", row["result_message"].ToString());
                // Passing c as the message names the column whose file is missing.
                Assert.All(new[] { "mark_path", "report_path", "dup_path" }, c => Assert.True(File.Exists(row[c].ToString()), c));
            }
        }

        [Fact]
        public void RefusedTypeAndSameFileTwice_AreNotQueued_AndGetTheCodesMessage()
        {
            var messages = new List<string>();
            // Disposing the handler at the end of the block stops it from answering modals in
            // later code.
            using (OnModal(box => { messages.Add(((UIMessageForm)box).MsgText); box.Close(); }))
            {
                string text = Path.Combine(_dir, "notes.txt");
                File.WriteAllText(text, "not a pdf");
                var demand = new BasicDemand();
                demand.PDFReview("btRMult", "选择稿件", text);
                // The refused text file adds no row.
                Assert.Equal(0, BasicHandle.DataHandle.PdfTable.Rows.Count);
                string pdf = Pdf("twice.pdf");
                demand.PDFReview("btRMult", "选择稿件", pdf);
                // The second submission of the same path is refused while the first is still
                // queued. The table keeps one row, and the second message names the file.
                demand.PDFReview("btRMult", "选择稿件", pdf);
                Assert.Equal(1, BasicHandle.DataHandle.PdfTable.Rows.Count);
                Assert.Equal(new[] { "请选择.pdf/.S10/.S92/.MPS/.NPS格式的文件进行审校！", "文件“twice.pdf”相同文件正在审校中，请勿重复提交。" }, messages);
            }
        }

        [Fact]
        public void MixedChoice_QueuesEveryGoodFile_WithTheItemsTheSettingsShowTicked()
        {
            File.WriteAllText(Path.Combine(_dir, "notes.txt"), "not a pdf");
            Pdf("c.pdf"); Pdf("d.pdf");
            var messages = new List<string>();
            int ticks = 0;
            using (var main = new MainMenus())
            using (OnModal(modal =>
            {
                if (modal is UIMessageForm)
                {
                    // the prompt stays open until an upload starts, or two seconds (two ticks of the upload timer)
                    if (++ticks < 10 && !BasicHandle.DataHandle.HasUploadAndCreate()) return;
                    messages.Add(((UIMessageForm)modal).MsgText);
                    modal.Close();
                    return;
                }
                // Any other modal is the file picker. Its editable plain ComboBox takes three
                // quoted paths in one line, and then Open is clicked.
                Control[] all = Descendants(modal).ToArray();
                all.OfType<ComboBox>().Single(b => b.GetType() == typeof(ComboBox) && b.DropDownStyle == ComboBoxStyle.DropDown).Text = string.Join(" ", new[] { "c.pdf", "notes.txt", "d.pdf" }.Select(f => "\"" + Path.Combine(_dir, f) + "\""));
                all.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            }))
            {
                main.Show();
                Find<Button>(main, "btRMult").PerformClick();
            }
            // Only notes.txt is refused, and the whole choice produces a single message.
            Assert.Equal(new[] { "请选择.pdf/.S10/.S92/.MPS/.NPS格式的文件进行审校！" }, messages);
            // Rows are sorted by file name because the order in which they were queued is not
            // asserted.
            DataRow[] rows = BasicHandle.DataHandle.PdfTable.Rows.Cast<DataRow>().OrderBy(r => r["file_name"]).ToArray();
            Assert.Equal(new[] { "c.pdf", "d.pdf" }, rows.Select(r => r["file_name"]));
            // 审校设置未保存时全部子项选中，审校也带上全部子项
            Assert.Equal("logicCheck#textCheck|wrongWord|punctuation|number|unit#docsim#knowledgeCheck|history|place|citation", rows[0]["review_type"]);
        }

        [Fact]
        public void DeletedTasks_LoseRowAndFiles_AndARunningJobIsDeletedOnTheServer()
        {
            // This row runs to 1700, so its three result files exist and can be checked after
            // deletion.
            DataRow done = Run(Pdf("done.pdf"), 1700);
            string[] files = { done["mark_path"].ToString(), done["report_path"].ToString(), done["dup_path"].ToString() };
            // The static flag is reset so that the next Run proves the upload step sets it again.
            BasicHandle._hasUpdateData = false;
            DataRow running = Run(Pdf("running.pdf"), 1237);
            Assert.True(BasicHandle._hasUpdateData);   // the upload step (解析中) asks the window to refresh its table
            string jobId = running["job_id"].ToString();
            // Each task is deleted through BasicDemand and also removed from the table.
            foreach (string id in new[] { done["pri_id"].ToString(), running["pri_id"].ToString() })
            {
                new BasicDemand().DeleteTask(id);
                BasicHandle.DataHandle.RemoveRow(id);
            }
            Assert.Equal(0, BasicHandle.DataHandle.PdfTable.Rows.Count);
            Assert.DoesNotContain(files, File.Exists);
            // The server's state query for the deleted job's id must answer with the not-found
            // text.
            Assert.Contains("任务不存在", Http.HttpGetRequest("http://" + _host + "/book-review-api/api/book/getBookReviewState?docId=" + jobId));
        }

        [Fact]
        public void SavedTable_IsReloadedAtStart_WithUnfinishedUploadsQueuedAgain()
        {
            DataHandle data = BasicHandle.DataHandle;
            // The last digit of start_time is state % 10, giving seconds 0, 8 and 5 for 1700, 1338
            // and 1105.
            foreach (int state in new[] { 1700, 1338, 1105 })
            {
                DataRow row = data.PdfTable.NewRow();
                row["pri_id"] = "t" + state;
                row["current_state"] = state;
                row["start_time"] = "2026-01-01 08:00:0" + state % 10;
                data.AddRow(row);
            }
            // Only the in-memory table is emptied. The three rows added through AddRow must come
            // back when MainView is built.
            data.ClearData();
            using (new MainView(null))
            {
                // The unfinished upload at 1105 comes back as 1000. The assertion also fixes the
                // order of the rows.
                Assert.Equal(new[] { 1000, 1338, 1700 }, data.PdfTable.Rows.Cast<DataRow>().Select(State));
                // The requeued row is the first one GetNewTask returns.
                Assert.Equal("t1105", data.GetNewTask()[0]["pri_id"]);
            }
        }

        [Fact]
        public void StateCode_GivesStageTextAndPercent_CreepingOnlyUpToTheStageMaximum()
        {
            DataHandle data = BasicHandle.DataHandle;
            DataRow row = data.PdfTable.NewRow();
            row["pri_id"] = "s";
            row["current_state"] = 1000;
            data.AddRow(row);
            row = data.SelectRow("s");
            // The first update to 1105 with percent 35 sets the stage text.
            Assert.True(data.Update("s", 1105, 35));
            Assert.Equal("解析中", row["status"]);
            // Moving the spacing time 11 seconds back makes the next call count as a later tick.
            // The same code then creeps by one, from 1105 to 1106.
            DataHandle._spacingTime = DateTime.Now.AddSeconds(-11);
            Assert.True(data.Update("s", 1105, 35));
            Assert.Equal(1106, State(row));
            row["current_state"] = 1134;
            // At 1134 with the same limit the update is refused, so the code does not creep past
            // the stage maximum.
            Assert.False(data.Update("s", 1134, 35));
            Assert.True(data.Update("s", 1700));
            Assert.Equal("审校完成", row["status"]);
            // Once the row is at 1700, a move to 1900 is refused.
            Assert.False(data.Update("s", 1900));
        }

        [Fact]
        public void DuplicateJson_IsSavedRelabelled_AndGroupedIntoReportData()
        {
            // Two groups, each a base sentence (baseSentence 1) followed by one match. The matches
            // have refPerc 0.8 and 0.55.
            string json = "[{percDes:'基准句',baseSentence:1,pindex:100000012,pageIndex:1,content:'甲',refPerc:'1'}," +
                "{percDes:'高',baseSentence:0,pindex:5,pageIndex:2,content:'甲2',refPerc:'0.8'}," +
                "{percDes:'基准句',baseSentence:1,pindex:7,pageIndex:3,content:'乙',refPerc:'1'}," +
                "{percDes:'中',baseSentence:0,pindex:9,pageIndex:3,content:'乙2',refPerc:'0.55'}]";
            string file = Path.Combine(_dir, "dup.txt");
            var dup = new DuplicateResult();
            // GetDupList saves the list to the file, relabelling each base sentence's percDes, as
            // the next assertion reads back.
            dup.GetDupList(json, file);
            var list = dup.DeserializePdfDup(file);
            Assert.Equal(new[] { "相同", "高", "相同", "中" }, list.Select(d => d.percDes));
            dup.AnalyParaIndex(ref list);
            var report = dup.GetReportDatas(list);
            // Each base sentence starts one report entry, so four items give two entries. Their
            // line values come from pindex.
            Assert.Equal(new[] { "12", "7" }, report.Select(r => r.line));
            Assert.Equal(new[] { "甲2" }, report[0].duplicateList.Select(d => d.content));
            // The match's refPerc of '0.55' becomes the whole-number threshold 55.
            Assert.Equal(new[] { 55 }, report[1].duplicateList.Select(d => d.threshold));
        }
    }
}
