/*
 * Takes a PDF or layout file chosen by the user, queues it as a review task, uploads it, creates a
 * remote review job, then polls that job and collects its results. PDFReview checks the file and
 * adds a row with state 1000 to the shared task table in BasicHandle.DataHandle.
 * UploadAndCreateThread later takes a new row on a background worker, uploads the file, creates
 * the job and stores job_id. TaskManage is then called once per poll: it reads the job state,
 * fetches the counts, downloads the marked PDF and the report, and moves the row to state 1700.
 * Static locks, the static upload flag and the BasicHandle flags are shared by all instances.
 */
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Logic
{
    public class BasicDemand
    {
        /// <summary>
        /// Gates a button action. It returns false when the login check fails. When isValidation is
        /// set, it also returns false when the group validation fails. It returns true otherwise.
        /// </summary>
        public bool Limit(bool isValidation, string buttonName, out bool click)
        {
            // An out parameter must be assigned on every path. It stays false when login fails or
            // when validation is skipped, and only GroupValidation can set it.
            click = false;
            CheckLogin cl = new CheckLogin();
            if (!cl.NormalLogin())
            {
                return false;
            }
            if (isValidation)
            {
                ReviewLimit rl = new ReviewLimit();
                if (!rl.GroupValidation(buttonName, out click))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This lock is static, so the upload-and-create work in BackgroundWorker_DoWork runs one
        /// task at a time across every BasicDemand instance.
        /// </summary>
        private static readonly object taskLock = new object();
        /// <summary>
        /// Holding this lock around CreateNewTask makes the duplicate check and AddRow one step.
        /// Two PDFReview calls in this process can therefore not both pass the check before either
        /// row exists.
        /// </summary>
        private static readonly object _createTaskLock = new object();
        /// <summary>
        /// Adds a task row only; no upload happens here. reviewType only shapes the log line, while
        /// the review types stored on the task come from PrepareUpload through buttonName.
        /// </summary>
        public void PDFReview(string buttonName, string reviewType, string fileName)
        {
            try
            {
                if (!FileCheck(fileName))
                {
                    return;
                }
                // The extension is lowercased first, so "X.PDF" also counts as a PDF.
                bool isPdf = ".pdf".Equals(Path.GetExtension(fileName).ToLower());
                // Example: a reviewType of "字词符号" becomes "字词符号检查", so the logged name reads
                // "PDF字词符号检查" for a PDF and "大样字词符号检查" otherwise.
                if ("字词符号".Equals(reviewType))
                {
                    reviewType += "检查";
                }
                string reviewName = isPdf ? string.Format("PDF{0}", reviewType) : string.Format("大样{0}", reviewType);
                DateTime star = DateTime.Now;
                Logger.LogAppInfo(string.Format("{0}  {1} 开始  -> Start Review Time: {2}", fileName, reviewName, star));
                lock (_createTaskLock)
                {
                    CreateNewTask(fileName, buttonName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller gets no sign that queuing
                // failed.
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Pairs a file path with the name of the button that started its review.
        /// </summary>
        private class TaskArgs
        {
            public string fileName;
            public string buttonName;

            public TaskArgs(string file, string button)
            {
                fileName = file;
                buttonName = button;
            }
        }

        /// <summary>
        /// Static, so the IsUpload property on any instance reads and writes the same flag.
        /// BackgroundWorker_DoWork sets it true under taskLock and clears it in its finally block.
        /// </summary>
        private static bool _isUpload = false;

        public bool IsUpload
        {
            set { _isUpload = value; }
            get { return _isUpload; }
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, after showing that
        /// check's message box. Local path and size checks come before the settings and task-table
        /// checks. It returns true only when every check passes.
        /// </summary>
        private bool FileCheck(string fileName)
        {
            if (!File.Exists(fileName))
            {
                MessageBoxPC.Show("请重新选择审校文件。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // FileExtension returns true for a file that is not allowed, so true here means
            // reject.
            if (FileExtension(fileName))
            {
                MessageBoxPC.Show("请选择.pdf/.S10/.S92/.MPS/.NPS格式的文件进行审校！", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // A leading backslash catches network paths such as "\\server\share\a.pdf", which are
            // refused with a request to use a local folder.
            if (fileName.StartsWith(@"\"))
            {
                MessageBoxPC.Show("请选择本地文件夹进行审校！", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (fileName.Contains("https://"))
            {
                MessageBoxPC.Show("暂不支持oneDrive文件夹内审校，请拷贝到其它文件夹后重试。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // FileLimit writes the limit setting back in parsed form. The value read on the next
            // line is therefore the one that was applied, e.g. 1000 after an unreadable setting.
            if (FileLimit(fileName))
            {
                string limitStr = FileSetting.GetSetting("ReviewProperty", StringDefinition.PDFLimitKey);
                string strFileSize = string.Format("审校文件过大，请选择小于{0}M的文件进行审校。", limitStr);
                MessageBoxPC.Show(strFileSize, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // An empty result means no review item is checked in the user settings.
            string showType = GetShowType();
            if (string.IsNullOrEmpty(showType))
            {
                MessageBoxPC.Show("请勾选一个审校类型。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Refuses a new file while DataHandle reports an upload or task creation still under
            // way.
            if (BasicHandle.DataHandle.HasUploadAndCreate())
            {
                MessageBoxPC.Show("审校任务正在创建中，请稍候。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (BasicHandle.LogoutUser)
            {
                MessageBoxPC.Show("上一个用户正在退出保存数据中，请稍候。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the extension is not in the allowed list. Example: "a.S10" gives
        /// ".s10", which is allowed, so the result is false. "a.docx", or a name with no extension
        /// (""), gives true.
        /// </summary>
        private bool FileExtension(string fileName)
        {
            string[] allow = { ".pdf", ".s10", ".s92", ".mps", ".nps" };
            string extension = Path.GetExtension(fileName).ToLower();
            if (allow.Contains(extension))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the file size is greater than the configured limit; the log line
        /// labels both values as MB. Example: with a limit of 1000, a file of 1200 returns true,
        /// and a file of exactly 1000 returns false.
        /// </summary>
        private bool FileLimit(string fileName)
        {
            string strLimt = FileSetting.GetSetting("ReviewProperty", StringDefinition.PDFLimitKey);
            double limit = 0;
            if (!double.TryParse(strLimt, out limit))
            {
                // An unparsable setting falls back to 1000. TryParse has already set limit to 0 at
                // this point, so the reassignment is needed.
                limit = 1000;
            }
            // Writing the limit back leaves the setting as a parseable number for later reads,
            // including the message in FileCheck.
            FileSetting.SetSetting("ReviewProperty", StringDefinition.PDFLimitKey, limit.ToString());
            double fileSize = FileManager.GetFileSize(fileName);
            if (fileSize > limit)
            {
                Logger.LogAppInfo(fileName + " 文件大小为：" + fileSize + " MB");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marks a task as failed. When failure is true (an empty network response), UpdateRetries
        /// is asked first; if it returns false, the row is left unchanged and the method returns.
        /// Callers that pass failure=false always mark the task failed at once.
        /// </summary>
        private void FailUpdate(string pri_id, bool failure, string errorMessage = "接口异常")
        {
            if (failure)
            {
                bool result = BasicHandle.DataHandle.UpdateRetries(pri_id);
                if (!result)
                {
                    return;
                }
            }

            // State 1800 is written on failure, and its result becomes the HasUpdateData flag.
            BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(pri_id, 1800);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                Logger.LogAppInfo(pri_id + "  " + errorMessage);
                // tips_info is written only for error texts that have an entry in TipsMessage.
                // error_message is always written when errorMessage is non-empty.
                if (PDFStrDefinition.TipsMessage.ContainsKey(errorMessage))
                {
                    BasicHandle.DataHandle.Update(pri_id, "tips_info", PDFStrDefinition.TipsMessage[errorMessage], false);
                }
                BasicHandle.DataHandle.Update(pri_id, "error_message", errorMessage, false);
            }
            // The "u" format ends with a literal 'Z', and the Substring drops it. start_time in
            // CreateRow is trimmed the same way, so both columns share one format.
            string end = DateTime.Now.ToString("u");
            BasicHandle.DataHandle.Update(pri_id, "end_time", end.Substring(0, end.Length - 1), true);
        }

        /// <summary>
        /// Makes a single request with a 30000 ms timeout. An empty result is only logged, with no
        /// message box; the polling callers turn it into failure=true for FailUpdate.
        /// </summary>
        private string RequestOnceTask(string url, string method)
        {
            string content = Http.HttpGetRequest(url, 30000, method);
            if (string.IsNullOrEmpty(content))
            {
                Logger.LogAppInfo(method + "    网络异常，请稍后重试！");
            }
            return content;
        }

        /// <summary>
        /// Makes up to retryCount attempts, one second apart. With the default of 30, all attempts
        /// failing costs about 30 s plus the timeouts. The user then gets a warning box and the
        /// empty content is returned.
        /// </summary>
        private string RequestTask(string url, string method, int retryCount = 30)
        {
            string content = string.Empty;
            while (retryCount > 0)
            {
                content = Http.HttpGetRequest(url, 30000, method);
                if (!string.IsNullOrEmpty(content))
                {
                    break;
                }
                retryCount--;
                Thread.Sleep(1000);
            }
            // retryCount reaches 0 only when every attempt came back empty. The empty-content test
            // also covers a retryCount of 0 or less passed in, when the loop never runs.
            if (retryCount == 0 || string.IsNullOrEmpty(content))
            {
                Logger.LogAppInfo(method + "    网络异常，请稍后重试！");
                MessageBoxPC.Show("网络异常，请稍后重试！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return content;
        }

        /// <summary>
        /// Returns at once. DoWork runs on a worker thread, and no completion handler is attached,
        /// so results show only through table updates and logs.
        /// </summary>
        public void UploadAndCreateThread()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = false;
            backgroundWorker.WorkerSupportsCancellation = false;
            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Processes one queued task under taskLock. It records state 1105, uploads, records 1135,
        /// creates the job, then records 1237 and stores job_id. An upload or job-creation failure
        /// calls FailUpdate with failure=false, which marks the row failed (1800) at once.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                lock (taskLock)
                {
                    // Returns null when GetNewTask yields no rows, and then the worker has nothing
                    // to do.
                    OfflineModule module = GetTableOfflineModule();
                    if (null == module)
                    {
                        return;
                    }
                    if (!module.NormalParam)
                    {
                        return;
                    }
                    // Set inside the lock and cleared in finally, so an early return or an
                    // exception still resets it.
                    IsUpload = true;
                    Logger.LogAppInfo(string.Format("{0}   获取上传对象", module.FileKey));
                    BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(module.PriId, 1105, 35);
                    FileKey key = UploadFile(module);

                    // The key is usable when at least one of FileId or FilePath is set. The FTP
                    // path fills FileId, and direct storage uploads fill FilePath.
                    if (key == null || (string.IsNullOrEmpty(key.FileId) && string.IsNullOrEmpty(key.FilePath)))
                    {
                        FailUpdate(module.PriId, false, "接口异常");
                        return;
                    }
                    BasicHandle.HasCreateData = BasicHandle.DataHandle.Update(module.PriId, 1135);

                    string jobId = CreateJob(module, key);
                    if (string.IsNullOrEmpty(jobId))
                    {
                        FailUpdate(module.PriId, false, "接口异常");
                        return;
                    }
                    // job_id must be stored before TaskManage or DeleteTask can act on this task,
                    // because both read the job id.
                    BasicHandle.DataHandle.Update(module.PriId, 1237);
                    BasicHandle.DataHandle.Update(module.PriId, "job_id", jobId, true);
                    BasicHandle.HasCreateData = true;
                    Logger.LogAppInfo(module.FileKey + "  审校任务创建成功！");
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                IsUpload = false;
            }
        }

        /// <summary>
        /// Queues a task row without uploading anything. It returns false when GetFileTask blocks
        /// the file, when PrepareUpload fails, or when no row could be built. On success it adds
        /// the row and sets HasCreateData.
        /// </summary>
        private bool CreateNewTask(string fileName, string buttonName)
        {
            // GetFileTask returns true both for a duplicate and for a failed check, so a network
            // failure there also stops queuing.
            if (GetFileTask(fileName))
            {
                return false;
            }
            // PrepareUpload returns its default-constructed module on failure, and NormalParam is
            // what tells the two cases apart.
            OfflineModule module = PrepareUpload(fileName, buttonName);
            if (!module.NormalParam)
            {
                return false;
            }

            DataRow addRow = CreateRow(module);
            if (addRow == null)
            {
                return false;
            }
            BasicHandle.DataHandle.AddRow(addRow);
            BasicHandle.HasCreateData = true;
            return true;
        }

        /// <summary>
        /// Builds a module from the first row GetNewTask returns, or returns null when that array
        /// is null or empty.
        /// </summary>
        private OfflineModule GetTableOfflineModule()
        {
            DataRow[] dataRows = BasicHandle.DataHandle.GetNewTask();
            OfflineModule module = new OfflineModule();
            if (dataRows == null)
            {
                return null;
            }
            if (dataRows.Length < 1)
            {
                return null;
            }
            module.ButtonName = dataRows[0]["button_name"].ToString();
            module.FileKey = dataRows[0]["file_key"].ToString();
            module.FilePath = dataRows[0]["file_path"].ToString();
            module.NormalParam = true;
            // 审校分类
            module.ReviewType = dataRows[0]["review_type"].ToString();
            // 审校按钮
            module.ButtonName = dataRows[0]["button_name"].ToString();
            module.SubjectIds = dataRows[0]["subject_ids"].ToString();
            module.Source = dataRows[0]["source"].ToString();
            // int.Parse throws when sen_length_limit is empty or not an integer. The exception
            // reaches BackgroundWorker_DoWork's catch, which logs it and leaves the row as it was.
            module.SenLengthLimit = int.Parse(dataRows[0]["sen_length_limit"].ToString());
            module.FileKey = dataRows[0]["file_key"].ToString();
            module.PriId = dataRows[0]["pri_id"].ToString();
            return module;
        }

        private void UploadAndCreate()
        {
        }

        /// <summary>
        /// Returns true when the file must not be queued, and false when the server allows it. Each
        /// server call is retried up to retryCount times, 500 ms apart. Any status other than
        /// "10027" counts as allowed. A "10027" reply shows the server's message and is treated as
        /// a duplicate.
        /// </summary>
        private bool GetFileTask(string fileName, int retryCount = 30)
        {
            /*
             * 1、dataGrid中是否有正在审校的文件名和要上传文件名一致的
             * 2、调用后台接口查询是存在名称一致的文件正在审校；不存在则上传，存在服务端流程进行判断是否上传
             */
            if (BasicHandle.DataHandle.CheckFiletSameName(fileName))
            {
                string msg = $"文件“{Path.GetFileName(fileName)}”相同文件正在审校中，请勿重复提交。";
                MessageBoxPC.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return true;
            }
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/checkSameReviewTask";
            // From here on, fileName holds the name returned by GetDocxRealName. That name is what
            // gets sent and what later messages show.
            fileName = FileOperation.GetDocxRealName(fileName);
            url += $"?fileName={HttpUtility.UrlEncode(fileName, Encoding.UTF8)}";
            string content = string.Empty;
            while (retryCount > 0)
            {
                content = Http.HttpPostRequest(url, "", "review");
                if (!string.IsNullOrEmpty(content))
                {
                    // A reply that is not JSON with a status field throws here. PDFReview's catch
                    // then logs it and no row is added.
                    JToken jObj = JsonConvert.DeserializeObject(content) as JToken;
                    if (!"10027".Equals(jObj["status"].ToString()))
                    {
                        return false;
                    }
                    string err = $"文件“{Path.GetFileName(fileName)}”{jObj["message"]}";
                    Logger.LogAppInfo(content);
                    MessageBoxPC.Show(err, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
                retryCount--;
                Thread.Sleep(500);
            }
            // After the "10027" break, content is non-empty and retries remain, so this block runs
            // only when every attempt came back empty.
            if (retryCount == 0 || string.IsNullOrEmpty(content))
            {
                string err = $"文件“{Path.GetFileName(fileName)}”审校失败，网络异常，请稍后重试。";
                MessageBoxPC.Show(err, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.LogAppInfo("GetFileTask    网络异常，请稍后重试！");
            }

            return true;

        }

        /// <summary>
        /// Turns the pipe-separated checked items into display text. Example: "A|B" gives "A  B".
        /// "A|B|C" builds "A  B  C  " and trims one character, which gives "A  B  C ". "A|B|C|D"
        /// gives "A  B  C  D". An empty setting gives "", which FileCheck rejects.
        /// </summary>
        private string GetShowType()
        {
            StringBuilder sb = new StringBuilder();
            string typeStr = FileSetting.GetUserCheckSetting("ReviewProperty", StringDefinition.PDFItemsCheckKey);
            string[] array = typeStr.Split('|');
            if (array.Count() < 3)
            {
                return typeStr.Replace("|", "  ");
            }
            for (int i = 0; i < array.Count(); i++)
            {
                if (i == 0 || i == 2)
                {
                    sb.Append(array[i] + "  ");
                }
                else if (i == 1)
                {
                    sb.Append(array[i] + "  ");
                }
                else
                {
                    sb.Append(array[i]);
                }
            }
            if (array.Count() != 3)
            {
                return sb.ToString();
            }
            return sb.ToString().Substring(0, sb.ToString().Length - 1);
        }

        /// <summary>
        /// Builds a new PdfTable row with a fresh GUID as pri_id, the first status text, state
        /// 1000, and the task parameters that GetTableOfflineModule reads back later. It returns
        /// null if NewRow itself throws.
        /// </summary>
        private DataRow CreateRow(OfflineModule module)
        {
            DataRow addNewRow = null;
            try
            {
                string[] names = { "审校结果", "查重结果", "审校报告", "删除" };
                addNewRow = BasicHandle.DataHandle.PdfTable.NewRow();
                BasicHandle.DataHandle.GetAllId();
                string currentStart = DateTime.Now.ToString("u");
                string uuid = Guid.NewGuid().ToString();
                addNewRow["pri_id"] = uuid;
                addNewRow["file_name"] = Path.GetFileName(module.FilePath);
                addNewRow["status"] = PDFStrDefinition.StatusContent[0];
                addNewRow["operate"] = GetShowType();
                // Trims the trailing 'Z' from the "u" format, matching the end_time written by
                // FailUpdate.
                addNewRow["start_time"] = currentStart.Substring(0, currentStart.Length - 1);
                addNewRow["mark"] = names[0];
                addNewRow["dup"] = names[1];
                addNewRow["report"] = names[2];
                addNewRow["delete"] = names[3];
                addNewRow["button_name"] = module.ButtonName;
                addNewRow["file_path"] = module.FilePath;
                addNewRow["review_type"] = module.ReviewType;
                addNewRow["subject_ids"] = module.SubjectIds;
                addNewRow["source"] = module.Source;
                addNewRow["sen_length_limit"] = module.SenLengthLimit;
                addNewRow["file_key"] = module.FileKey;
                // 1000 is the state of a freshly queued row. BackgroundWorker_DoWork moves it to
                // 1105 once the upload begins.
                addNewRow["current_state"] = 1000;
            }
            catch (Exception ex)
            {
                Logger.LogAppInfo("创建行失败。");
                Logger.LogException(ex);
            }
            return addNewRow;
        }

        /// <summary>
        /// Builds "category|types" for the character or the knowledge group; any other button gives
        /// "". A worked example: with politics types "X|C", where C is the leader-speech check key,
        /// the character group gets X and the knowledge group gets C. So the politics items are
        /// split between the two groups.
        /// </summary>
        private string GetTypes(string buttonName, bool bbuttonNameCatalog = true, bool bPolitics = false)
        {
            string editTypes = "";
            string types = "";
            bool historyButtonsEnabled = false;
            if ("btRChars".Equals(buttonName))
            {
                if (bbuttonNameCatalog)
                {
                    ReviewFeature feature = new ReviewFeature("beginReviser");
                    types = feature.GetReviewTypes(ReviewRegion.每日一校, out historyButtonsEnabled, false, true);
                }
                if (bPolitics)
                {
                    ReviewFeature feature = new ReviewFeature("PoliticsCheck");
                    string polType = feature.GetReviewTypes(ReviewRegion.每日一校, out historyButtonsEnabled, false, true);
                    string check = StringDefinition.reviewType["领导人讲话检查"];
                    // The politics types are added to the character group only when they hold the
                    // leader-speech check key along with other items. Example: "X|C" becomes "X".
                    // A politics string of just "C" adds nothing here.
                    if (!polType.Equals(check) && polType.Contains(check))
                    {
                        polType = polType.Replace("|" + check, "");
                        if (string.IsNullOrEmpty(types))
                        {
                            types = polType;
                        }
                        else
                        {
                            types = string.Format("{0}|{1}", types, polType);
                        }
                    }
                }
                // With no types collected, editTypes stays "", so PrepareUpload leaves this group
                // out.
                if (!string.IsNullOrEmpty(types))
                {
                    editTypes = StringDefinition.textCheckType + "|" + types;
                }
            }
            else if ("btRKnowledge".Equals(buttonName))
            {
                if (bbuttonNameCatalog)
                {
                    string knowName = "Knowledge";
                    // Users of the open-day type read their knowledge types from the "Knowledge1"
                    // feature instead of "Knowledge".
                    if (Utility.UserType == Utility.ReviewUserType.开放日)
                    {
                        knowName = "Knowledge1";
                    }
                    ReviewFeature feature = new ReviewFeature(knowName);
                    types = feature.GetReviewTypes(ReviewRegion.每日一校, out historyButtonsEnabled, false, true);
                }
                if (bPolitics)
                {
                    ReviewFeature feature = new ReviewFeature("PoliticsCheck");
                    string polType = feature.GetReviewTypes(ReviewRegion.每日一校, out historyButtonsEnabled, false, true);
                    string check = StringDefinition.reviewType["领导人讲话检查"];
                    if (polType.Contains(check))
                    {
                        if (string.IsNullOrEmpty(types))
                        {
                            types = check;
                        }
                        else
                        {
                            types = string.Format("{0}|{1}", types, check);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(types))
                {
                    editTypes = StringDefinition.konwledgeCheckType + "|" + types;
                }
            }
            return editTypes;
        }

        /// <summary>
        /// Returns a filled module, or the default-constructed one when hashing or type building
        /// fails, and shows a message box on failure. CreateNewTask then tells the two apart
        /// through NormalParam.
        /// </summary>
        private OfflineModule PrepareUpload(string file, string buttonName)
        {
            OfflineModule module = new OfflineModule();
            string md5 = string.Empty;
            try
            {
                md5 = StringHandle.GetMD5Hash(file);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // The exception text is matched in Chinese and English to spot a file locked by
                // another program. Any other error gets the generic failure message.
                if (ex.Message.Contains("另一个进程") || ex.Message.Contains("由另一进程使用") || ex.Message.Contains("is being used by another process"))
                {
                    MessageBoxPC.Show("文件已在其他软件中打开，请关闭后重试。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBoxPC.Show("审校任务创建失败，请检查服务器地址或联系客服人员。\r\n联系电话：010-55500100", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return module;
            }
            try
            {
                string reviewTypes = string.Empty;
                /*
                 * 用来根据学段/医学类别生成审校参数subjectIds
                 */
                ReviewFeature feature = new ReviewFeature("");
                string subjectStr = feature.GetSubject();

                if (!string.IsNullOrEmpty(subjectStr))
                {
                    // Drops the first character of the subject string returned by GetSubject.
                    subjectStr = subjectStr.Substring(1);
                }

                /*
                 * 这里处理下服务端长句数改为取客户端的配置，不然服务端那边取不到，标点长句数将取不到
                 */
                int senLen = 30;
                // TryParse writes 0 when it fails, so the value is reset to the default of 30.
                if (!int.TryParse(FileSetting.GetSystemSetting("DupCharNumber"), out senLen))
                {
                    senLen = 30;
                }

                // Joins the selected groups with '#'. Politics checking feeds both the character
                // and the knowledge group, through the split done in GetTypes. Example: logic plus
                // context dedup selected gives "logicCheck#docsim#", and the trailing '#' is then
                // removed.
                if ("btRMult".Equals(buttonName))
                {
                    string[] fun = { "逻辑检查", "字符检查", "上下文查重", "知识检查", "政治性错误检查", "格式检查" };
                    string lng = FileSetting.GetUserCheckSetting("ReviewProperty", StringDefinition.PDFItemsCheckKey);
                    List<string> list = BaseClass.GetError(lng);
                    if (list.Contains(fun[0]))
                    {
                        reviewTypes = string.Format("logicCheck#");
                    }
                    if (list.Contains(fun[1]) || list.Contains(fun[4]))
                    {
                        string charStr = GetTypes("btRChars", list.Contains(fun[1]), list.Contains(fun[4]));
                        if (!string.IsNullOrEmpty(charStr))
                        {
                            reviewTypes = reviewTypes + charStr + "#";
                        }
                    }
                    if (list.Contains(fun[2]))
                    {
                        reviewTypes = reviewTypes + "docsim#";
                    }
                    if (list.Contains(fun[3]) || list.Contains(fun[4]))
                    {
                        string knowledgeStr = GetTypes("btRKnowledge", list.Contains(fun[3]), list.Contains(fun[4]));
                        if (!string.IsNullOrEmpty(knowledgeStr))
                        {
                            reviewTypes = reviewTypes + knowledgeStr + "#";
                        }
                    }
                    // When nothing is selected, reviewTypes stays empty and is not trimmed.
                    if (reviewTypes.Length > 2)
                    {
                        reviewTypes = reviewTypes.Remove(reviewTypes.Length - 1, 1);
                    }
                }
                else if ("btRStyle".Equals(buttonName))
                {
                    reviewTypes = "logicCheck";
                }
                else if ("btRDup".Equals(buttonName))
                {
                    reviewTypes = "docsim";
                }
                else
                {
                    // Only btRChars and btRKnowledge yield types here; any other button name gets
                    // "".
                    reviewTypes = GetTypes(buttonName, true, false);
                }
                
                // The source is always "PDF编辑器", and the MD5 computed above is passed to the
                // module.
                module = new OfflineModule(buttonName, file, reviewTypes, subjectStr, "PDF编辑器", senLen, md5);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                MessageBoxPC.Show("审校任务创建失败，请检查服务器地址或联系客服人员。\r\n联系电话：010-55500100", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return module;
        }

        /// <summary>
        /// Asks the server whether this file key was uploaded before. uploadStatus becomes true
        /// only on status "0". A full key with ids comes back only when data is present and holds
        /// the field the mode needs: fileId for "ftp", filePath otherwise. Every other case returns
        /// the basic key built from the file key and name.
        /// </summary>
        private FileKey HasUploaded(OfflineModule module, OssMode mode, out bool uploadStatus)
        {
            uploadStatus = false;
            FileKey key = new FileKey(module.FileKey, Path.GetFileName(module.FilePath));
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/getFileKey";
            url += string.Format("?id={0}", module.FileKey);

            // RequestTask already retried and warned the user. An empty reply leaves uploadStatus
            // false, and UploadFile then stops.
            string content = RequestTask(url, "HasUploaded");
            if (string.IsNullOrEmpty(content))
            {
                return key;
            }
            JToken jObj = JsonConvert.DeserializeObject(content) as JToken;
            if ("0".Equals(jObj["status"].ToString()))
            {
                uploadStatus = true;
                if (string.IsNullOrEmpty(jObj["data"].ToString()))
                {
                    return key;
                }
                string fileId = jObj["data"]["fileId"].ToString();
                if ("ftp".Equals(mode.Mode) && string.IsNullOrEmpty(fileId))
                {
                    return key;
                }
                string filePath = jObj["data"]["filePath"].ToString();
                if (!"ftp".Equals(mode.Mode) && string.IsNullOrEmpty(filePath))
                {
                    return key;
                }
                string id = jObj["data"]["id"].ToString();
                string fileName = jObj["data"]["fileName"].ToString();
                string createTime = jObj["data"]["createTime"].ToString();
                key = new FileKey(id, fileName, fileId, filePath, createTime);
            }
            else
            {
                Logger.LogAppInfo("HasUploaded  " + jObj["message"]);
                MessageBoxPC.Show(jObj["message"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return key;
        }

        /// <summary>
        /// Returns null after a network failure or a non-zero status. "ftp" mode carries empty
        /// storage fields. Any other mode reads the bucket, keys and endpoint from data.
        /// </summary>
        private OssMode GetOssMode()
        {
            OssMode mode = null;
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/getOssMode";
            string content = RequestTask(url, "GetOssMode");
            if (string.IsNullOrEmpty(content))
            {
                return mode;
            }
            JToken jObj = JsonConvert.DeserializeObject(content) as JToken;
            if ("0".Equals(jObj["status"].ToString()))
            {
                string mod = jObj["data"]["ossModel"].ToString();
                if ("ftp".Equals(mod))
                {
                    mode = new OssMode(mod, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    string bucketName = jObj["data"]["bucketName"].ToString();
                    string accessKey = jObj["data"]["accessKey"].ToString();
                    string secretKey = jObj["data"]["secretKey"].ToString();
                    string endPoint = jObj["data"]["endPoint"].ToString();
                    mode = new OssMode(mod, bucketName, accessKey, secretKey, endPoint);
                }
            }
            else
            {
                Logger.LogAppInfo("GetOssMode  " + jObj["message"]);
                MessageBoxPC.Show(jObj["message"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return mode;
        }

        /// <summary>
        /// Gets the storage mode, then reuses an earlier upload when the server reports one.
        /// Otherwise it copies the file under a GUID name and uploads it in up to uploadRetry
        /// attempts. On failure it still returns a key, with FileId and FilePath unset, which
        /// BackgroundWorker_DoWork then treats as a failed upload.
        /// </summary>
        private FileKey UploadFile(OfflineModule module, int uploadRetry = 3)
        {
            FileKey key = null;
            OssMode mode = GetOssMode();
            if (null == mode)
            {
                return key;
            }
            bool flag;
            key = HasUploaded(module, mode, out flag);
            // flag false means the server check failed. The returned key has no ids, so the caller
            // fails the task.
            if (!flag)
            {
                return key;
            }
            if (flag && key.Uploaded)
            {
                return key;
            }
            string src = module.FilePath;
            FileManager.DeleteSpaceFile();
            string copyDirName = "pdfReview";
            // PDFs are copied to "pdfReview" and all other files to "bdReview".
            if (!Path.GetExtension(src).ToLower().Equals(".pdf"))
            {
                copyDirName = "bdReview";
            }
            string copyPath = WordProccess.GetCopyPath(copyDirName);
            // A GUID file name keeps copies apart when the same source name is queued again.
            string copyFile = Path.Combine(copyPath, Guid.NewGuid() + Path.GetExtension(src));
            try
            {
                // Errors while removing a leftover copy are ignored, and the copy is still
                // attempted.
                if (File.Exists(copyFile))
                {
                    File.Delete(copyFile);
                }
            }
            catch
            {

            }
            string total = "";
            string path = "";
            // CopyFile can change copyFile through ref, and fills total with a message when it
            // fails.
            bool bCopied = FileManager.CopyFile(src, ref copyFile, ref total, ref path);
            if (!bCopied && !string.IsNullOrEmpty(total))
            {
                MessageBoxPC.Show(total, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return key; //拷贝失败
            }
            string limitStr = FileSetting.GetSetting("ReviewProperty", StringDefinition.PDFSplitLimitKey);
            // The split limit defaults to 300 and is written back in parsed form, as in FileLimit.
            double limit = 300;
            if (!double.TryParse(limitStr, out limit))
            {
                limit = 300;
            }
            FileSetting.SetSetting("ReviewProperty", StringDefinition.PDFSplitLimitKey, limit.ToString());

            string pdfURL = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-file-service/file/api/reviewUpload";
            int i = 0;
            // Only the final attempt can switch to the alternative upload call, and only for a
            // copy larger than the split limit. Example: with uploadRetry 3 and a limit of 300, a
            // 450-size file uses the normal call on attempts 0 and 1. Attempt 2 then uses
            // HttpDataStreamPostAgain for ftp, or UploadFile with the extra false argument.
            int last = uploadRetry - 1;
            while (i < uploadRetry)
            {
                bool toHttp = false;
                string pdfResult = string.Empty;
                if (i != last || FileManager.GetFileSize(copyFile) <= limit)
                {
                    if ("ftp".Equals(mode.Mode))
                    {
                        pdfResult = Http.HttpDataStreamPost(pdfURL, copyFile, false);
                    }
                    else
                    {
                        // When the direct storage upload returns nothing, the file is posted to
                        // the service over HTTP instead. toHttp then marks the reply as JSON to be
                        // parsed.
                        pdfResult = DataTransfer.UploadFile(copyFile, mode.Mode, mode.AccessKey(), mode.SecretKey(), mode.EndPoint, mode.BucketName);
                        if (string.IsNullOrEmpty(pdfResult))
                        {
                            pdfResult = Http.HttpDataStreamPost(pdfURL, copyFile, false);
                            toHttp = true;
                        }
                    }
                }
                else
                {
                    if ("ftp".Equals(mode.Mode))
                    {
                        pdfResult = Http.HttpDataStreamPostAgain(pdfURL, copyFile, false);
                    }
                    else
                    {
                        pdfResult = DataTransfer.UploadFile(copyFile, mode.Mode, mode.AccessKey(), mode.SecretKey(), mode.EndPoint, mode.BucketName, false);
                        if (string.IsNullOrEmpty(pdfResult))
                        {
                            pdfResult = Http.HttpDataStreamPost(pdfURL, copyFile, false);
                            toHttp = true;
                        }
                    }


                }
                // An empty reply is retried after 2 s, except on the last attempt, which shows a
                // warning and ends the loop. The logged number is the retry count, so the first
                // retry logs 1.
                if (string.IsNullOrEmpty(pdfResult))
                {
                    if (i == last)
                    {
                        MessageBoxPC.Show("网络异常，请稍后重试！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    i++;
                    Thread.Sleep(2000);
                    Logger.LogAppInfo(string.Format("上传文件第{0}次重试！", i));
                    continue;
                }

                // FTP replies are JSON: status "0" stores data.id as FileId. Any other status
                // shows the server message and stops without retrying.
                if ("ftp".Equals(mode.Mode))
                {
                    JToken jtReview = JsonConvert.DeserializeObject(pdfResult) as JToken;
                    if ("0".Equals(jtReview["status"].ToString()))
                    {
                        key.FileId = jtReview["data"]["id"].ToString();
                        break;
                    }
                    else
                    {
                        MessageBoxPC.Show(jtReview["message"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    }
                }
                else
                {
                    // The HTTP fallback reply gives both the file id and the stored path.
                    if (toHttp)
                    {
                        JToken jtReview = JsonConvert.DeserializeObject(pdfResult) as JToken;
                        if ("0".Equals(jtReview["status"].ToString()))
                        {
                            key.FileId = jtReview["data"]["id"].ToString();
                            key.FilePath = jtReview["data"]["filePath"].ToString();
                            break;
                        }
                        else
                        {
                            MessageBoxPC.Show(jtReview["message"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                    }
                    else
                    {
                        // A direct storage upload returns the stored path itself, not JSON.
                        key.FilePath = pdfResult;
                        break;
                    }
                }
            }
            return key;
        }

        /// <summary>
        /// Builds the job request from the module and the upload key. It posts up to 30 times, 2 s
        /// apart. It returns the job id from data on status "0", and "" on network failure, on a
        /// non-zero status or on a reply that cannot be parsed.
        /// </summary>
        private string CreateJob(OfflineModule module, FileKey key)
        {
            string fileName = FileOperation.GetDocxRealName(module.FilePath);
            string strictness = MessageUtility.GetStrictness();
            JObject body = new JObject()
            {
                new JProperty("reviewType",module.ReviewType),
                new JProperty("subjectIds",module.SubjectIds),
                new JProperty("source",module.Source),
                new JProperty("senLengthLimit",module.SenLengthLimit),
                new JProperty("fileId",key.FileId),
                new JProperty("filePath",key.FilePath),
                new JProperty("fileName",fileName),
                new JProperty("fileKey",key.Id),
                new JProperty("strictness",strictness)
            };
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/bookReview";

            Logger.LogAppInfo(body.ToString());
            string content = string.Empty;
            int retryCount = 30;
            while (retryCount > 0)
            {
                content = Http.HttpPostRequest(url, body.ToString(), "review");
                if (!string.IsNullOrEmpty(content))
                {
                    break;
                }
                retryCount--;
                Thread.Sleep(2000);
            }
            // Network failure is reported here, so BackgroundWorker_DoWork only has to mark the
            // task failed.
            if (retryCount == 0 || string.IsNullOrEmpty(content))
            {
                Logger.LogAppInfo("CreateJob    网络异常，请稍后重试！");
                MessageBoxPC.Show("网络异常，请稍后重试！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return string.Empty;
            }
            Logger.LogAppInfo(content);
            try
            {
                JToken jObj = JsonConvert.DeserializeObject(content) as JToken;
                if ("0".Equals(jObj["status"].ToString()))
                {
                    return jObj["data"].ToString();
                }
                else
                {
                    MessageBoxPC.Show(jObj["message"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Makes a single state request. It returns true when status is "0" and jobState is
        /// non-empty. failure is set only when the reply is empty.
        /// </summary>
        private bool TaskWait(string jobId, string url, out bool failure)
        {
            failure = false;
            string content = RequestOnceTask(url, "TaskWait");
            if (string.IsNullOrEmpty(content))
            {
                failure = true;
                return false;
            }
            JToken jObj = JsonConvert.DeserializeObject(content) as JToken;
            if ("0".Equals(jObj["status"].ToString()))
            {
                string jobState = jObj["data"]["jobState"].ToString();
                if (!string.IsNullOrEmpty(jobState))
                {
                    return true;
                }
            }
            else
            {
                Logger.LogAppInfo(string.Format("{0}    TaskWait    {1}", jobId, content));
            }
            return false;
        }

        /// <summary>
        /// Makes one poll of the job state. It returns 1 when jobState is 2, -1 for a listed error
        /// code, a non-zero status or an empty reply (the last also sets failure), and 0 while the
        /// job is still running. Some intermediate states also move the row's progress forward.
        /// </summary>
        private int TaskFinish(string priId, string url, out bool failure, out string message)
        {
            int state = 0;
            failure = false;
            message = string.Empty;
            int[] errorList = PDFStrDefinition.ErrorMessages.Keys.ToArray();
            int[] rightList = PDFStrDefinition.RightMessages.Keys.ToArray();
            int until = 0;

            Logger.LogAppInfo(priId + "       " + url);
            string content = RequestOnceTask(url, "TaskFinish");
            if (string.IsNullOrEmpty(content))
            {
                failure = true;
                return -1;
            }

            JToken jObj = JsonConvert.DeserializeObject(content) as JToken;

            if ("0".Equals(jObj["status"].ToString()))
            {
                // A missing or non-numeric jobState leaves until at 0, which counts as still
                // running unless 0 is a listed code.
                int.TryParse(jObj["data"]["jobState"].ToString(), out until);
                // The codes are compared with the RightMessages keys in the dictionary's
                // enumeration order, at positions 1 to 4. So at least five keys are needed when
                // the earlier comparisons fail. Example: a jobState equal to the third key records
                // 1445, 85, 12.
                if (until.Equals(rightList[1]))
                {
                    BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(priId, 1338, 45);
                }
                else if (until.Equals(rightList[2]) || until.Equals(rightList[3]))
                {
                    BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(priId, 1445, 85, 12);
                }
                else if (until.Equals(rightList[4]))
                {
                    BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(priId, 1585, 90, 12);
                }
                if (2.Equals(until))
                {
                    state = 1;
                }
                else if (errorList.Contains(until))
                {
                    // A non-empty message makes TaskManage pass the server's text to FailUpdate as
                    // the error.
                    message = jObj["data"]["jobStateMessage"].ToString();
                    state = -1;
                }
            }
            else
            {
                Logger.LogAppInfo(string.Format("{0}    TaskFinish    {1}", priId, content));
                state = -1;
            }
            return state;
        }

        /// <summary>
        /// Returns the times_info suffix, which is filled only for btRMult, and rewrites
        /// resultMessage through ref. Example: btRMult with a count of 12 returns "，共发现12处可疑内容。"
        /// and puts "可疑内容包括：" before the category list. For btRStyle and btRDup the list is
        /// replaced by "可疑内容12处".
        /// </summary>
        private string CreateBuilder(string buttonName, int count, int types, ref string resultMessage)
        {
            string valid = string.Empty;
            if ("btRMult".Equals(buttonName))
            {
                valid = $"，共发现{count}处可疑内容。";
                resultMessage = $"可疑内容包括：{resultMessage}";
            }
            else if ("btRStyle".Equals(buttonName) || "btRDup".Equals(buttonName))
            {
                resultMessage = $"可疑内容{count}处";
            }
            else
            {
                resultMessage = $"共提示可疑内容{count}处，类型{types}种";
            }
            return valid;
        }

        /// <summary>
        /// Maps each server count name to a display category through pdfReviewType, and groups the
        /// counts by that category's resultWeight. The groups are listed by ascending weight as
        /// "category N处、", and the last separator is kept. Example: b→Y weight 1 with 4, and a→X
        /// weight 2 with 3, give "Y4处、X3处、". Names with no pdfReviewType entry are skipped.
        /// </summary>
        private string CreateResultMessage(Dictionary<string, int> errorDict)
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<int, Dictionary<string, int>> forList = new Dictionary<int, Dictionary<string, int>>();


            foreach (KeyValuePair<string, int> kv in errorDict)
            {
                if (!StringDefinition.pdfReviewType.ContainsKey(kv.Key))
                {
                    continue;
                }
                string list = StringDefinition.pdfReviewType[kv.Key];
                int weight = StringDefinition.resultWeight[list];
                if (forList.ContainsKey(weight))
                {
                    // Counts from different server names that map to the same category are summed.
                    // Example: 3 and 4 give "X7处、".
                    forList[weight][list] += kv.Value;
                }
                else
                {
                    forList[weight] = new Dictionary<string, int>() { { list, kv.Value } };
                }
            }
            var sortedErrorDictById = forList.OrderBy(k => k.Key).ToDictionary(k => k.Key, v => v.Value);
            foreach (KeyValuePair<int, Dictionary<string, int>> kv in sortedErrorDictById)
            {
                string info = string.Format("{0}{1}处、", kv.Value.Keys.First(), kv.Value.Values.First());
                sb.Append(info);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Makes one result request. It returns false with failure set only for an empty reply; a
        /// non-zero status or a missing report returns false with failure unset, so the task is
        /// failed at once. Otherwise it stores the messages and any duplicate report, and puts the
        /// mark id under key 1 and the report id under key 2 of destId.
        /// </summary>
        private bool GetResult(string pri_id, string jobId, Dictionary<int, string> destId, string file, string button, out bool noFindings, out bool failure)
        {
            noFindings = false;
            failure = false;
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/getResult";
            url += string.Format("/{0}", jobId);
            string content = RequestOnceTask(url, "PDFResult");
            if (string.IsNullOrEmpty(content))
            {
                failure = true;
                return false;
            }
            JToken jObj = JsonConvert.DeserializeObject(content) as JToken;
            if ("0".Equals(jObj["status"].ToString()))
            {
                JToken report = jObj["data"]["report"];
                if (null == report || null == report["bookReviewCount"])
                {
                    return false;
                }
                JToken errorCount = report["bookReviewCount"];
                Dictionary<string, int> errorDict = new Dictionary<string, int>();
                foreach (JProperty count in errorCount)
                {
                    int value = 0;
                    string name = count.Name;
                    string strValue = count.Value.ToString();
                    int.TryParse(strValue, out value);
                    // Zero counts are dropped, and for a repeated name the first value wins. So an
                    // empty errorDict means no findings.
                    if (value != 0 && !errorDict.ContainsKey(name))
                    {
                        errorDict[name] = value;
                    }
                }
                string finishTime = report["finishTime"].ToString();
                // Anything from the first '.' onward in finishTime is cut off before the value is
                // stored as end_time.
                if (-1 != finishTime.IndexOf('.'))
                {
                    finishTime = finishTime.Substring(0, finishTime.IndexOf('.'));
                }
                if (errorDict.Count == 0)
                {
                    Logger.LogAppInfo(finishTime);
                    BasicHandle.DataHandle.Update(pri_id, "end_time", finishTime, true);
                    noFindings = true;
                    return true;
                }

                // Once errorDict holds any non-zero count, it must also contain "total" and
                // "reviewTypes". Otherwise the indexer throws, and TaskManage's catch logs the
                // exception.
                int totalCount = errorDict["total"];
                if (totalCount == 0)
                {
                    Logger.LogAppInfo(finishTime);
                    BasicHandle.DataHandle.Update(pri_id, "end_time", finishTime, true);
                    noFindings = true;
                    return true;
                }
                string log = string.Format("end_time:{0};errorDict={1}；totalCount={2}", finishTime, errorDict.Count, errorDict["total"]);
                Logger.LogAppInfo(log);
                int typeCount = errorDict["reviewTypes"];
                string resultMessage = CreateResultMessage(errorDict);
                string valid = CreateBuilder(button, totalCount, typeCount, ref resultMessage);
                if (!string.IsNullOrEmpty(valid))
                {
                    BasicHandle.DataHandle.Update(pri_id, "times_info", valid, false);
                }
                if (!string.IsNullOrEmpty(resultMessage))
                {
                    BasicHandle.DataHandle.Update(pri_id, "result_message", resultMessage, false);
                }
                // The dedup detail is written as "<name>【查重结果】.txt" in the save folder. dup_path
                // lets ShowMessage open it later.
                if (0 < totalCount && errorDict.ContainsKey("docsim") && 0 < errorDict["docsim"])
                {
                    var dupResult = jObj["data"]["docsim"];
                    if ((dupResult != null) && (dupResult["detail"] != null))
                    {
                        string detail = dupResult["detail"].ToString();
                        string saveFolder = FileOperation.GetSaveFolder();
                        string savePath = Path.Combine(saveFolder, $"{Path.GetFileNameWithoutExtension(file)}【查重结果】.txt");
                        DuplicateResult dup = new DuplicateResult();
                        dup.GetDupList(detail, savePath);
                        BasicHandle.DataHandle.Update(pri_id, "dup_path", savePath, false);
                    }
                }
                // Ids are added only when present and non-empty, so destId can end up empty, and
                // DownFile is then skipped.
                if (null != report["pdfMarkId"] && !string.IsNullOrEmpty(report["pdfMarkId"].ToString()))
                {
                    destId[1] = report["pdfMarkId"].ToString();
                }
                if (null != report["reportId"] && !string.IsNullOrEmpty(report["reportId"].ToString()))
                {
                    destId[2] = report["reportId"].ToString();
                }
                return true;
            }
            else
            {
                Logger.LogAppInfo(string.Format("{0}    GetResult    {1}", pri_id, content));
                return false;
            }
        }

        /// <summary>
        /// Public wrapper around the state update. Its result is stored in HasUpdateData, and
        /// spacingTime defaults to 10.
        /// </summary>
        public void TaskUpdate(string priId, int stateData, int maxData = 0, int spacingTime = 10)
        {
            BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(priId, stateData, maxData, spacingTime);
        }

        /// <summary>
        /// One polling step for a created job, meant to be called repeatedly. It returns quietly
        /// while the job is still running. When the job finishes it fetches the results, records
        /// 1690, downloads the files, stamps end_time, records 1700 and serializes the table.
        /// </summary>
        public void TaskManage(string priId, string jobId, string fileName, string buttonName)
        {
            try
            {
                bool failure = false;
                string detailUrl = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/getBookReviewState";
                detailUrl += string.Format("?docId={0}", jobId);

                string message = string.Empty;
                int state = TaskFinish(priId, detailUrl, out failure, out message);
                // Passing the failure flag through means an empty network reply goes to the retry
                // counter in FailUpdate. An error state or an error message fails the task
                // straight away.
                if (failure || -1 == state || !string.IsNullOrEmpty(message))
                {
                    FailUpdate(priId, failure, message);
                    return;
                }
                if (state == 0)
                {
                    return;
                }
                //产生的文件
                Dictionary<int, string> destId = new Dictionary<int, string>();
                bool noFindings = false;
                if (!GetResult(priId, jobId, destId, fileName, buttonName, out noFindings, out failure))
                {
                    FailUpdate(priId, failure, "接口异常");
                    return;
                }
                if (noFindings)
                {
                    BasicHandle.DataHandle.Update(priId, "result_message", "（稿件无错误）", false);
                }
                // 1690 is recorded before the downloads and 1700 after them, so a failed download
                // leaves the row short of 1700.
                BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(priId, 1690, 97, 12);
                if (destId.Count > 0)
                {
                    if (!DownFile(priId, destId, fileName, out failure))
                    {
                        FailUpdate(priId, failure, "接口异常");
                        return;
                    }
                }
                // Replaces any end_time that GetResult wrote with the local finishing time.
                BasicHandle.DataHandle.Update(priId,"end_time",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), true);
                BasicHandle.HasUpdateData = BasicHandle.DataHandle.Update(priId, 1700);
                // Serialize runs only on the success path.
                BasicHandle.DataHandle.Serialize();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Downloads the marked PDF first, then the report. The report is skipped when the mark
        /// download failed, because result is false by then. Each path is stored only after its
        /// download succeeds. An exception returns false with failure unset, so the task is failed
        /// at once.
        /// </summary>
        private bool DownFile(string pri_id, Dictionary<int, string> destId, string file, out bool failure)
        {
            failure = false;
            try
            {
                string saveFolder = FileOperation.GetSaveFolder();
                // Result names are built from the source name, e.g. "book.pdf" gives
                // "book【带审校标记】.pdf" and "book【审校报告】.pdf".
                string markFile = Path.Combine(saveFolder, $"{Path.GetFileNameWithoutExtension(file)}【带审校标记】.pdf");
                string reportFile = Path.Combine(saveFolder, $"{Path.GetFileNameWithoutExtension(file)}【审校报告】.pdf");

                string downloadUrl = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-file-service/file/getDownloadUrl";
                bool result = true;
                if (destId.ContainsKey(1))
                {
                    if (result)
                    {
                        result = DownResultFile(destId[1], downloadUrl, markFile, out failure);
                        if (result)
                        {
                            BasicHandle.DataHandle.Update(pri_id, "mark_path", markFile, false);
                        }
                    }
                }
                if (destId.ContainsKey(2))
                {
                    if (result)
                    {
                        result = DownResultFile(destId[2], downloadUrl, reportFile, out failure);
                        if (result)
                        {
                            BasicHandle.DataHandle.Update(pri_id, "report_path", reportFile, false);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Asks the file service for a download URL, then downloads up to three times. HttpDownload
        /// returning 0 is treated as success. True is returned only when the local file exists
        /// afterwards. A non-zero service status returns false without setting failure.
        /// </summary>
        private bool DownResultFile(string fileId, string url, string localFile, out bool failure)
        {
            failure = false;
            url += string.Format("?fileId={0}", fileId);
            string content = RequestOnceTask(url, "DownFile");
            if (string.IsNullOrEmpty(content))
            {
                failure = true;
                return false;
            }
            JToken jsonObj = JsonConvert.DeserializeObject(content) as JToken;
            if ("0".Equals(jsonObj["status"].ToString()))
            {
                string downloadUrl = jsonObj["data"]["url"].ToString();
                int state = -1;
                // Trace: i=3 makes the first attempt with no wait. If state is not 0, i=2 logs,
                // waits 1 s and tries again, and i=1 does the same for the third attempt. The loop
                // ends early as soon as state is 0.
                for (int i = 3; (state != 0) && (i > 0); i--)
                {
                    if (2 == i)
                    {
                        Logger.LogAppInfo($"第一次下载结果文件返回错误码：{state};开始第二次下载重试...");
                        Thread.Sleep(1000);
                    }
                    else if (1 == i)
                    {
                        Logger.LogAppInfo($"第二次下载结果文件返回错误码：{state};开始第三次下载重试...");
                        Thread.Sleep(1000);
                    }
                    state = Http.HttpDownload(downloadUrl, localFile, false);
                }
                if (0 != state)
                {
                    Logger.LogAppInfo($"通过Http方式下载文件失败,错误代码{state.ToString()}，服务器文件地址：{downloadUrl}");
                    failure = true;
                    return false;
                }

                if (File.Exists(localFile))
                {
                    return true;
                }
            }
            else
            {
                Logger.LogAppInfo($"{fileId}    DownResultFile    {content}");
            }
            return false;
        }

        /// <summary>
        /// Shows the summary dialog for a finished row and opens a result file when the user
        /// confirms. Both times must parse; an empty end_time makes Convert.ToDateTime throw before
        /// anything is shown. A row with an error_message returns without any dialog.
        /// </summary>
        public void ShowMessage(DataRow dataRow)
        {
            string start_time = dataRow["start_time"].ToString();
            string end_time = dataRow["end_time"].ToString();
            string times_info = dataRow["times_info"].ToString();
            string result_message = dataRow["result_message"].ToString();
            string error_message = dataRow["error_message"].ToString();
            string button = dataRow["button_name"].ToString();
            DateTime dt1 = Convert.ToDateTime(start_time);
            DateTime dt2 = Convert.ToDateTime(end_time);
            TimeSpan ts = dt2 - dt1;
            StringBuilder sb = new StringBuilder();
            sb.Append("本次审校一共用时：");
            // Only non-zero parts are listed. Example: 1 h 5 min 3 s gives "1时5分3秒", and under one
            // second nothing is added after the label.
            if (ts.Days > 0)
            {
                sb.Append($"{ts.Days}天");
            }
            if (ts.Hours > 0)
            {
                sb.Append($"{ts.Hours}时");
            }
            if (ts.Minutes > 0)
            {
                sb.Append($"{ts.Minutes}分");
            }
            if (ts.Seconds > 0)
            {
                sb.Append($"{ts.Seconds}秒");
            }

            if (string.IsNullOrEmpty(error_message))
            {
                sb.Append(times_info);
            }
            else
            {
                return;
                
            }
            // Only btRMult is shown in the multi-check form of the dialog.
            bool bPdf = "btRMult".Equals(button);
            bool bResult = true;
            // With no times_info and no result_message, the dialog gets "可疑内容0处", and bResult is
            // false.
            if (string.IsNullOrEmpty(times_info) && string.IsNullOrEmpty(result_message) && string.IsNullOrEmpty(error_message))
            {
                Logger.LogAppInfo("审校结果无错误，可疑内容0处");
                result_message = "可疑内容0处";
                bResult = false;
            }

            ReviewInfo info = new ReviewInfo();
            info.SetReivewInfo(sb.ToString(), result_message, error_message, bPdf, bResult);
            DialogResult dialog = info.ShowDialog();
            // On OK, btRDup opens the dedup viewer when the txt file exists. Otherwise the marked
            // PDF is opened first, then the report, and failing both a warning is shown.
            if (dialog == DialogResult.OK)
            {
                try
                {
                    string dupPath = dataRow["dup_path"].ToString();
                    string markPath = dataRow["mark_path"].ToString();
                    string reportPath = dataRow["report_path"].ToString();
                    if (button.Equals("btRDup") && File.Exists(dupPath))
                    {
                        DupCheck check = new DupCheck(dupPath, string.Empty);
                        check.ShowDialog();
                    }
                    else if (!string.IsNullOrEmpty(markPath) && File.Exists(markPath))
                    {
                        FileOperation.OpenPdf(markPath);
                    }
                    else if (!string.IsNullOrEmpty(reportPath) && File.Exists(reportPath))
                    {
                        FileOperation.OpenPdf(reportPath);
                    }
                    else
                    {
                        Logger.LogAppInfo("审校后结果文件均不存在！");
                        MessageBoxPC.Show("审校失败，请检查服务器地址或联系客服人员。\r\n联系电话：010-55500100", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes the server-side job only for rows with a state above 1200 and below 1700.
        /// Missing rows, rows outside that range and rows without a job_id are left alone. The
        /// table row itself is not removed here.
        /// </summary>
        public void DeleteTask(string priId, int retryCount = 30)
        {
            DataRow row = BasicHandle.DataHandle.SelectRow(priId);
            if (null == row)
            {
                return;
            }
            string strState = row["current_state"].ToString();
            int state = 0;
            int.TryParse(strState, out state);
            if (state > 1200 && state < 1700)       //文档创建成功后，已获取文档ID,并且未下载相关结果
            {
                string jobId = row["job_id"].ToString();
                if (string.IsNullOrEmpty(jobId))
                {
                    Logger.LogAppInfo($"DeleteTask    {priId}数据还未创建审校任务！");
                    return;
                }
                DeleteJob(retryCount, jobId);
            }
        }

        /// <summary>
        /// Posts the delete request up to retryCount times, sleepTime ms apart. It returns as soon
        /// as the status is "0". An empty reply and a non-zero status are both retried. Once
        /// retries run out, the failure is only logged and the user sees nothing.
        /// </summary>
        private static void DeleteJob(int retryCount, string jobId, int sleepTime = 1000)
        {
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/deleteBookReviewTask";
            url += string.Format("?docId={0}", jobId);
            string content = string.Empty;
            while (retryCount > 0)
            {
                content = Http.HttpPostRequest(url, "", "review");
                if (!string.IsNullOrEmpty(content))
                {
                    JToken jObj = JsonConvert.DeserializeObject(content) as JToken;
                    if ("0".Equals(jObj["status"].ToString()))
                    {
                        return;
                    }

                }
                retryCount--;
                Thread.Sleep(sleepTime);
            }
            if (retryCount == 0 || string.IsNullOrEmpty(content))
            {
                Logger.LogAppInfo("DeleteJob    网络异常，请稍后重试！");
            }
        }
    }
}
