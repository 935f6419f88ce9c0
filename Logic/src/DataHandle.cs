/*
 * Keeps the in-memory table of proofreading tasks, one row per file keyed by pri_id, and saves it
 * as an XML file with schema in the data folder, named after the current user id. Deserialize
 * loads that file at start, renames a legacy cache file, and sends tasks left below 1200 back to
 * the queued state 1000. AddRow and RemoveRow write the file at once; the string overload of
 * Update writes only when asked, and the other update methods change memory only. Task progress
 * lives in current_state, a code of the form 1XYY whose second digit is the phase and whose last
 * two digits are the step inside it; the select methods filter on ranges of it.
 */
using BrabeDex.Common;
using Founder.Proofread.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Logic
{
    /// <summary>
    /// One instance owns one table, and the cache file name depends on user_id, so setting
    /// ChangeUserId before Serialize or Deserialize switches which file is used.
    /// </summary>
    public class DataHandle
    {
        /// <summary>
        /// Deserialize replaces this table with a new one, so references taken from PdfTable before
        /// a load still point at the old table.
        /// </summary>
        private DataTable _pdfTable;
        string user_id = string.Empty;
        /// <summary>
        /// Static, so every instance shares it: Serialize from any DataHandle in the process takes
        /// the same lock, and two writes to the cache file never overlap.
        /// </summary>
        private readonly static object serializeObj = new object();

        /// <summary>
        /// Builds the empty task table with fixed columns, all strings except the int columns
        /// current_state and retries; pri_id is the primary key, so inserting a second row with the
        /// same id throws a ConstraintException.
        /// </summary>
        public DataHandle()
        {
            if(_pdfTable is not null)
            {
                return;
            }

            _pdfTable = new DataTable("pdfInfo");
            _pdfTable.Columns.Add("pri_id", typeof(string));
            _pdfTable.Columns.Add("file_name", typeof(string));
            _pdfTable.Columns.Add("status", typeof(string));
            _pdfTable.Columns.Add("operate", typeof(string));
            _pdfTable.Columns.Add("start_time", typeof(string));
            _pdfTable.Columns.Add("end_time", typeof(string));
            _pdfTable.Columns.Add("mark", typeof(string));
            _pdfTable.Columns.Add("dup", typeof(string));
            _pdfTable.Columns.Add("report", typeof(string));
            _pdfTable.Columns.Add("delete", typeof(string));
            _pdfTable.Columns.Add("mark_path", typeof(string));
            _pdfTable.Columns.Add("dup_path", typeof(string));
            _pdfTable.Columns.Add("report_path", typeof(string));
            _pdfTable.Columns.Add("button_name", typeof(string));
            _pdfTable.Columns.Add("file_path", typeof(string));       
            _pdfTable.Columns.Add("review_type", typeof(string));         
            _pdfTable.Columns.Add("subject_ids", typeof(string));
            _pdfTable.Columns.Add("source", typeof(string));
            _pdfTable.Columns.Add("sen_length_limit", typeof(string));           
            _pdfTable.Columns.Add("file_key", typeof(string));
            _pdfTable.Columns.Add("current_state", typeof(int));
            _pdfTable.Columns.Add("job_id", typeof(string));
            _pdfTable.Columns.Add("times_info", typeof(string));
            _pdfTable.Columns.Add("result_message", typeof(string));     
            _pdfTable.Columns.Add("error_message", typeof(string));    
            _pdfTable.Columns.Add("tips_info", typeof(string));
            _pdfTable.Columns.Add("retries", typeof(int));
            _pdfTable.PrimaryKey = new[] { _pdfTable.Columns["pri_id"] };           

            // Initial user id from the UserLogin settings, used as the cache file suffix.
            user_id = FileSetting.GetSetting("UserLogin", "userId");
        }

        public DataTable PdfTable
        {
            get { return _pdfTable; }
            private set { _pdfTable = value; }
        }

        /// <summary>
        /// Static and shared by all instances: Update(id, stateData, ...) measures elapsed seconds
        /// from this point, and it moves only through SpacingTime, so callers must reset it to make
        /// the automatic step increase wait again.
        /// </summary>
        public static DateTime _spacingTime = DateTime.Now;
        public DateTime SpacingTime {
            set
            {
                _spacingTime = value;
            }
        }

        /// <summary>
        /// Changing it points later Serialize and Deserialize calls at another user's cache file;
        /// the table in memory is not reloaded.
        /// </summary>
        public string ChangeUserId
        {
            private get { return user_id; }
            set 
            {
                user_id = value;
            }
        }

        /// <summary>
        /// Doubles single quotes so that an id such as a'b becomes a''b and stays one string
        /// literal inside a DataTable.Select filter.
        /// </summary>
        private static string EscapeFilter(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Writes dt, or the task table when dt is null, to Data_Cache_&lt;user_id&gt;.bin in the
        /// data folder; FileMode.Create truncates an older file, and WriteSchema stores the column
        /// types so Deserialize reads current_state back as an int. Failures are logged and
        /// swallowed.
        /// </summary>
        public void Serialize(DataTable dt = null)
        {
            try
            {
                lock (serializeObj)
                {
                    if (dt == null)
                    {
                        dt = _pdfTable;
                    }

                    string filePath = FileOperation.GetDataFolder();
                    string pathFile = System.IO.Path.Combine(filePath, string.Format("Data_Cache_{0}.bin", user_id));
                    FileStream fs = new FileStream(pathFile, FileMode.Create);
                    dt.WriteXml(fs, XmlWriteMode.WriteSchema);

                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                Logger.LogAppInfo("文件保存失败");
            }
        }

        /// <summary>
        /// Loads the user's cache into a new table and adopts it as the task table once reading
        /// succeeds; when no file exists it returns an empty table and leaves the current one
        /// unchanged.
        /// </summary>
        public DataTable Deserialize()
        {
            DataTable dataTable = new DataTable();
            try
            {

                string filePath = FileOperation.GetDataFolder();
                string pathFile = System.IO.Path.Combine(filePath, string.Format("Data_Cache_{0}.bin", user_id));
                string oldFile = System.IO.Path.Combine(new[] { filePath + "\\Data_Cache.bin" });
                // The old shared Data_Cache.bin is renamed to the per-user name only while no
                // per-user file exists yet.
                FileOperation.MoveFile(oldFile, pathFile);//旧版本文件名转换为新文件

                if (!System.IO.File.Exists(pathFile))
                {
                    return dataTable;
                }

                FileStream fs = new FileStream(pathFile, FileMode.Open);
                dataTable.ReadXml(fs);

                fs.Close();

                try
                {
                    // Every row carrying the legacy mark label gets the current label.
                    DataRow[] rows = dataTable.Select("mark='注释文件'");
                    foreach (DataRow row in rows)
                    {
                        if (row["mark"].Equals("注释文件"))
                        {
                            row["mark"] = "审校结果";
                        }
                    }

                    // Every task saved below 1200 is set back to the queued state 1000, so
                    // GetNewTask offers it again.
                    string searchText = "current_state < 1200";
                    rows = dataTable.Select(searchText);
                    foreach (DataRow row in rows)
                    {
                        row["current_state"] = 1000;//未知状态设置为1000更新，终止状态更新
                    }

                    // Marks these edits as the loaded state.
                    dataTable.AcceptChanges();
                }
                catch (Exception ex)
                {
                    // A failed migration is only logged; the table is still adopted below.
                    Logger.LogException(ex);
                }
               
                _pdfTable = dataTable;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                Logger.LogAppInfo("读取文件失败");
            }

            return dataTable;
        }

        /// <summary>
        /// Copies values by column position into a row of this table, so row must come from a table
        /// with the same column order; the copy is inserted at index 0 to keep the newest task
        /// first, and the cache is written at once.
        /// </summary>
        public void AddRow(DataRow row)
        {
            if(_pdfTable is null || row is null)
            {
                return;
            }

            var newRow = _pdfTable.NewRow();
            newRow.ItemArray = row.ItemArray;

            _pdfTable.Rows.InsertAt(newRow, 0);
            Serialize(_pdfTable);
        }

        /// <summary>
        /// Empty or missing paths are skipped, and a delete error is only logged, so removing the
        /// row still goes on.
        /// </summary>
        private void DeleteTempFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (!File.Exists(filePath))
            {
                return;
            }

            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Deletes the report, duplicate and marked result files on disk for the matching row
        /// before dropping the row, then writes the cache.
        /// </summary>
        public void RemoveRow(string id)
        {
            if(_pdfTable is null || string.IsNullOrEmpty(id))
            {
                return;
            }

            var rows = _pdfTable.Select("pri_id='" + EscapeFilter(id) + "'");
            string filePath = string.Empty;
            foreach (var row in rows)
            {
                filePath = row["report_path"].ToString();
                DeleteTempFile(filePath);
                filePath = row["dup_path"].ToString();
                DeleteTempFile(filePath);
                filePath = row["mark_path"].ToString();
                DeleteTempFile(filePath);

                _pdfTable.Rows.Remove(row);
            }
            _pdfTable.AcceptChanges();

            Serialize(_pdfTable);
        }

        /// <summary>
        /// Sets one column of the row with this id; result_message is appended to rather than
        /// replaced, so "a" followed by "b" gives "ab". An empty updateData is ignored, so this
        /// method cannot clear a value, and the cache is written only when serialize is true.
        /// </summary>
        public void Update(string id, string column, string updateData, bool serialize = false)
        {
            if (_pdfTable is null || string.IsNullOrEmpty(id) || string.IsNullOrEmpty(column) || string.IsNullOrEmpty(updateData))
            {
                return;
            }

            var rows = _pdfTable.Select("pri_id='" + EscapeFilter(id) + "'");
            foreach (var row in rows)
            {
                if (column.Equals("result_message"))
                {
                    row[column] = row[column] + updateData;
                }
                else
                {
                    row[column] = updateData;
                }
            }

            _pdfTable.AcceptChanges();
            if (serialize)
            {
                Serialize(_pdfTable);
            }
        }

        /// <summary>
        /// 更新任务状态与进度.
        /// </summary>
        /// <param name="id">文件ID.</param>
        /// <param name="stateData">状态码(1000-1800).</param>
        /// <param name="maxData">状态码的最大进度数.</param>
        /// <param name="spacingTime">状态之间间隔时间，过期则累加1.</param>
        public bool Update(string id, int stateData, int maxData = 0, int spacingTime = 10)
        {
            if (_pdfTable is null || string.IsNullOrEmpty(id) || 1000 > stateData || 1800 < stateData) //1000-1800
            {
                return false;
            }

            bool changed = false;
            try
            {
                var rows = _pdfTable.Select("pri_id='" + EscapeFilter(id) + "'");
                // Seconds since the shared _spacingTime, not since this row last changed.
                var nowTimes = (int)DateTime.Now.Subtract(_spacingTime).TotalSeconds;
                foreach (var row in rows)
                {
                    // The second digit is the phase and the rest is the step: for 1305, dataLocal
                    // is "3" and tmp is 5.
                    var state = row["current_state"].ToString();
                    var dataLocal = state.Substring(1, 1);
                    var dataUpdate = stateData.ToString().Substring(1, 1);
                    var tmp = int.Parse(state.Substring(2));
                    var tmpData = int.Parse(dataUpdate);
                    // A new phase, or any phase-0 code, overwrites the state and sets status from
                    // StatusContent indexed by the phase; for example, moving from 1305 to 1400
                    // stores 1400 and StatusContent[4].
                    if (!dataLocal.Equals(dataUpdate) || tmpData == 0)
                    {
                        changed = true;
                        row["current_state"] = stateData;
                        var status = PDFStrDefinition.StatusContent[tmpData];
                        row["status"] = status;
                    }
                    else if(nowTimes > spacingTime &&  maxData > 0)
                    {
                        tmp++;
                        if(tmp < maxData)
                        {
                            changed = true;
                            // Rebuilds the code from the phase and a two-digit step: phase "3"
                            // with step 6 gives "1306".
                            row["current_state"] = int.Parse(string.Format("1{0}{1:D2}", dataLocal, tmp));

                            Logger.LogAppInfo("自动增长。");
                        }
                    }
                }
                _pdfTable.AcceptChanges();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            // Changes stay in memory only; the result tells whether any row changed, even when a
            // parse or lookup error ended the loop early.
            return changed;
        }

        /// <summary>
        /// 更新任务状态次数.
        /// </summary>
        /// <param name="id">文件ID.</param>
        public bool UpdateRetries(string id)
        {
            // A missing table or id is reported as the limit already reached.
            if (_pdfTable is null || string.IsNullOrEmpty(id))
            {
                return true;
            }

            var rows = _pdfTable.Select("pri_id='" + EscapeFilter(id) + "'");
            foreach (var row in rows)
            {
                // An empty or non-numeric value counts as 0.
                string str = row["retries"].ToString();
                int retriesNo = 0;
                int.TryParse(str, out retriesNo);
                // true means three retries were already counted and nothing changed; otherwise the
                // count goes up by one, and false is returned, also when no row matches.
                if (3 == retriesNo)
                {
                    return true;
                }
                else
                {
                    row["retries"] = ++retriesNo;
                }
            }

            _pdfTable.AcceptChanges();
            return false;
        }

        public DataRow SelectRow(string id)
        {
            if (_pdfTable is null || string.IsNullOrEmpty(id))
            {
                return null;
            }

            var rows = _pdfTable.Select("pri_id='" + EscapeFilter(id) + "'");
            if (rows.Length > 0)
            {
                return rows[0];
            }
            return null;
        }

        /// <summary>
        /// Queued tasks (1000), oldest first by start_time compared as text; null rather than an
        /// empty array when there are none.
        /// </summary>
        public DataRow[] GetNewTask()
        {
            if (_pdfTable is null)
            {
                return null;
            }
            var state = 1000;
            var searchText = $"current_state = {state}";
            var sortText = "start_time asc";
            var rows = _pdfTable.Select(searchText, sortText);

            if (rows.Length > 0)
            {
                return rows;
            }
            return null;
        }

        /// <summary>
        /// Only the name part is compared, so C:\a\x.pdf and D:\b\x.pdf clash; the result is true
        /// while such a task is still below 1200.
        /// </summary>
        public bool CheckFiletSameName(string fileName)
        {
            if (_pdfTable == null)
            {
                return false;
            }
            int FinishedState = 1200;
            string searchText = $"file_name = '{ EscapeFilter(Path.GetFileName(fileName)) }' and current_state<{FinishedState}";
            var rows = _pdfTable.Select(searchText);
            if (rows.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tasks strictly between 1100 and 1700, newest first; null when there are none.
        /// </summary>
        public DataRow[] SelectUnfinishedRow()
        {
            if (_pdfTable == null)
            {
                return null;
            }
            int beginState = 1100;
            int endState = 1700;
            string searchText = $"current_state>{beginState} and current_state<{endState}";
            var sortText = "start_time desc";
            var rows = _pdfTable.Select(searchText, sortText);
            if (rows.Length > 0)
            {
                return rows;
            }
            // With a single row, its state is checked directly against the same range and the
            // whole table is returned.
            if (_pdfTable.Rows.Count == 1)
            {
                int state = int.Parse(_pdfTable.Rows[0]["current_state"].ToString());
                if (state > beginState && state < endState)
                {
                    return _pdfTable.Select();
                }
            }
            return null;
        }

        /// <summary>
        /// The filter is used as written, without EscapeFilter, so the caller must double any
        /// quotes in values; results come newest first.
        /// </summary>
        public DataRow[] SelectRows(string searchText)
        {
            if (_pdfTable is null || string.IsNullOrEmpty(searchText))
            {
                return null;
            }
            var sortText = "start_time desc";
            return _pdfTable.Select(searchText, sortText);
        }

        /// <summary>
        /// False when the table is missing, because the null from UploadAndCreateTasks does not
        /// compare equal to true.
        /// </summary>
        public bool HasUploadAndCreate()
        {
            // 有任务正在上传或创建（1100-1299）；排队(1000)的任务不算
            return UploadAndCreateTasks()?.Any(r => (int)r["current_state"] >= 1100) == true;
        }

        /// <summary>
        /// Every task below 1300, queued ones included.
        /// </summary>
        public DataRow[] UploadAndCreateTasks()
        {
            if (_pdfTable is null)
            {
                return null;
            }
            var state = 1300;
            var searchText = $"current_state<{state}";
            return _pdfTable.Select(searchText);
        }

        /// <summary>
        /// Ids in table order, which puts the most recently added first.
        /// </summary>
        public List<string> GetAllId()
        {
            List<string> indexLst = new List<string>();
            if (_pdfTable is null)
            {
                return indexLst;
            }

            foreach (var row in _pdfTable.Rows)
            {
                string id = ((DataRow)row)["pri_id"].ToString();
                indexLst.Add(id);
            }

            return indexLst;
        }

        public List<string> GetAllStatus()
        {
            List<string> indexLst = new List<string>();
            if (_pdfTable is null)
            {
                return indexLst;
            }

            // Reads through DefaultView, so a RowFilter set on that view limits the result;
            // ToTable(true, ...) already returns distinct states.
            var dataView = _pdfTable.DefaultView;
            var rows = dataView.ToTable(true, "current_state").Rows;
            foreach (DataRow row in rows)
            {
                indexLst.Add(row["current_state"].ToString());
            }
            return indexLst.Distinct().ToList();
        }

        /// <summary>
        /// Empties memory only; the cache file keeps the old rows until the next Serialize.
        /// </summary>
        public void ClearData()
        {
            if (_pdfTable == null || _pdfTable.Rows.Count == 0)
            {
                return;
            }

            _pdfTable.Rows.Clear();
            _pdfTable.AcceptChanges();
        }
    }
}
