// Stand-in for the review gateway (user service, review API, file service, word service) on 127.0.0.1; not the real server.
using BrabeDex.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ReviewGateway
{
    public class ReviewServer
    {
        private class User { public string Id, Phone, Password, Name; }
        private class StoredFile { public string Id, Name, Md5, Time; public byte[] Data; }
        private class Job { public string Id, UserId, FileName; public int Polls, FailCode; public string FailMessage; public JObject Result; }

        // 审校任务每次查询前进一步：抽取中、抽取完成、审校中、审校完成
        private static readonly int[] JobStates = { 11, 1, 21, 2 };
        private readonly object _lock = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, User> _users = new Dictionary<string, User>();
        private readonly Dictionary<string, User> _tokens = new Dictionary<string, User>();
        private readonly Dictionary<string, int> _used = new Dictionary<string, int>();
        private readonly Dictionary<string, int> _failedLogins = new Dictionary<string, int>();
        private readonly Dictionary<string, string> _codes = new Dictionary<string, string>();
        private readonly Dictionary<string, StoredFile> _files = new Dictionary<string, StoredFile>();
        private readonly Dictionary<string, Job> _jobs = new Dictionary<string, Job>();

        public int DailyLimit { get; set; }
        /// <summary>Version published by file/update ("" = none); a login with an older clientVer gets updateTip.</summary>
        public string UpdateVersion { get; set; } = "";
        /// <summary>Feedback items received by /book-word-provider/word/problem/addProblem.</summary>
        public List<JToken> Problems { get; } = new List<JToken>();
        /// <summary>Journals offered by /book-word-provider/word/magazine/list, "id:label" each.</summary>
        public List<string> Magazines { get; } = new List<string>();
        /// <summary>Articles received by /book-word-provider/word/article/submit.</summary>
        public List<JObject> Submissions { get; } = new List<JObject>();
        /// <summary>Subjects offered by getSubjectList, "id:name" each.</summary>
        public List<string> Subjects { get; } = new List<string> { "1:小学", "2:初中", "3:高中", "4:高等教育", "5:医学" };

        /// <param name="users">"phone:password[:name]" each</param>
        public ReviewServer(int port, IEnumerable<string> users, int dailyLimit)
        {
            foreach (string entry in users)
            {
                string[] p = entry.Split(':');
                _users[p[0]] = new User { Id = (_users.Count + 101).ToString(), Phone = p[0], Password = p[1], Name = p.Length > 2 ? p[2] : p[0] };
            }
            DailyLimit = dailyLimit;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext ctx = _listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: ReviewServer <port> <phone:password[:name],...> <dailyLimit> [updateVersion] [id:journal,...]");
                return;
            }
            ReviewServer server = new ReviewServer(int.Parse(args[0]), args[1].Split(','), int.Parse(args[2]));
            server.UpdateVersion = args.Length > 3 ? args[3] : "";
            if (args.Length > 4) server.Magazines.AddRange(args[4].Split(','));
            server.Start();
            Console.WriteLine("review gateway stand-in on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                byte[] body;
                using (MemoryStream ms = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                string path = ctx.Request.RawUrl.Split('?')[0];
                var query = ctx.Request.QueryString;
                lock (_lock)
                {
                    Route(ctx, path, query, body);
                }
            }
            catch (Exception ex)
            {
                try { Reply(ctx, "500", ex.Message, null); } catch (Exception) { }
            }
        }

        private void Route(HttpListenerContext ctx, string path, System.Collections.Specialized.NameValueCollection q, byte[] body)
        {
            string host = "http://" + ctx.Request.Url.Authority;
            User user = UserOf(ctx);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (path.StartsWith("/book-user-provider/user/file/download/"))
            {
                Send(ctx, UpdateArchive(), "application/zip");
            }
            else if (path.StartsWith("/book-user-provider/user/"))
            {
                UserService(ctx, path.Substring("/book-user-provider/user/".Length), q, body, user, host);
            }
            else if (path == "/book-review-api/api/book/getUserReviewLimit")
            {
                if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                Reply(ctx, "0", "", new JObject { ["maxLimit"] = DailyLimit, ["usedCount"] = Used(user) });
            }
            else if (path == "/book-review-api/api/journal/review")
            {
                // 期刊插件的文稿审校：正文按 ReviewRules 检查，返回各类型查到的文字与查重明细
                if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                JObject req = JObject.Parse(Encoding.UTF8.GetString(body));
                var pages = req["texts"].Select(t => (string)t).ToList();
                JArray dup;
                var found = ReviewRules.Check(pages, (string)req["reviewType"], (int)req["senLengthLimit"], out dup);
                _used[user.Id + DateTime.Today.ToString("yyyyMMdd")] = Used(user) + 1;   // 客户端审校计入每日次数
                Reply(ctx, "0", "", new JObject { ["found"] = JObject.FromObject(found), ["docsim"] = dup });
            }
            else if (path == "/book-review-api/api/review/formula")
            {
                if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                Reply(ctx, "0", "", FormulaRecognizer.Recognize(body));
            }
            else if (path.StartsWith("/book-review-api/api/book/"))
            {
                ReviewApi(ctx, path.Substring("/book-review-api/api/book/".Length), q, body, user);
            }
            else if (path == "/book-file-service/file/api/reviewUpload")
            {
                StoredFile f = Upload(ctx, q, body);
                Reply(ctx, "0", "", new JObject { ["id"] = f.Id, ["filePath"] = "/review/" + f.Id + "/" + f.Name, ["fileName"] = f.Name });
            }
            else if (path == "/book-file-service/file/getDownloadUrl")
            {
                string id = q["fileId"] ?? "";
                if (!_files.ContainsKey(id)) { Reply(ctx, "10001", "文件不存在", null); return; }
                Reply(ctx, "0", "", new JObject { ["url"] = host + "/book-file-service/file/download/" + id });
            }
            else if (path.StartsWith("/book-file-service/file/download/") && _files.ContainsKey(name))
            {
                Send(ctx, _files[name].Data, "application/octet-stream");
            }
            else if (path == "/book-word-provider/word/problem/addProblem")
            {
                if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                JToken items = JToken.Parse(Encoding.UTF8.GetString(body));
                Problems.AddRange(items is JArray ? items.Children().ToList() : new List<JToken> { items });
                Reply(ctx, "0", "反馈成功", null);
            }
            else if (path == "/book-word-provider/word/magazine/list")
            {
                if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                Reply(ctx, "0", "", new JArray(Magazines.Select(m => new JObject { ["id"] = m.Split(':')[0], ["label"] = m.Substring(m.IndexOf(':') + 1) })));
            }
            else if (path == "/book-word-provider/word/article/submit")
            {
                if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                JObject article = JObject.Parse(Encoding.UTF8.GetString(body));
                if (!_files.ContainsKey((string)article["fileId"] ?? "") || !Magazines.Any(m => m.Split(':')[0] == (string)article["magazineId"])) { Reply(ctx, "10001", "稿件或刊物不存在", null); return; }
                Submissions.Add(article);
                Reply(ctx, "0", "提交成功", null);
            }
            else if (path.StartsWith("/web/"))
            {
                // 检索、在线审校、词库管理、客服与帮助网页：只回一页写明所开的地址
                Send(ctx, Encoding.UTF8.GetBytes("<html><body><p>" + WebUtility.HtmlEncode(WebUtility.UrlDecode(ctx.Request.RawUrl)) + "</p></body></html>"), "text/html; charset=utf-8");
            }
            else
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
        }

        private void UserService(HttpListenerContext ctx, string op, System.Collections.Specialized.NameValueCollection q, byte[] body, User user, string host)
        {
            User byPhone = null;
            if (q["phone"] != null)
            {
                _users.TryGetValue(HardInfoClass.Decrypt(q["phone"]), out byPhone);
            }
            switch (op)
            {
                case "valiToken":
                    if (_tokens.ContainsKey(q["token"] ?? "")) Reply(ctx, "0", "", null);
                    else Reply(ctx, "10067", "登录信息已失效，请重新登录。", null);
                    break;
                case "login":
                case "login2":
                    Login(ctx, op == "login2", q["code"], JObject.Parse(Encoding.UTF8.GetString(body)));
                    break;
                case "userMgr/send/tips":
                    Reply(ctx, "0", "", null);
                    break;
                case "queryUser":
                    User u = _users.Values.FirstOrDefault(x => x.Id == q["userId"]);
                    if (u == null) { Reply(ctx, "10001", "用户不存在", null); return; }
                    // 替身从不授予专业版：reviewLevel 与 orgId 都不是 "1"
                    Reply(ctx, "0", "", new JObject { ["id"] = u.Id, ["roleId"] = "3", ["orgId"] = "0", ["reviewLevel"] = "0", ["org"] = new JObject { ["orgName"] = "个人用户" } });
                    break;
                case "getSecuirityCode":
                    if (byPhone == null) { Reply(ctx, "10001", "用户不存在", null); return; }
                    _codes[byPhone.Phone] = new Random().Next(100000, 1000000).ToString();
                    Console.WriteLine("SMS code for " + byPhone.Phone + ": " + _codes[byPhone.Phone]);
                    Reply(ctx, "0", "验证码已发送", null);
                    break;
                case "getTenantUrl":
                    if (byPhone == null) { Reply(ctx, "10001", "用户不存在", ""); return; }
                    Reply(ctx, "0", "", ctx.Request.Url.Authority);
                    break;
                case "file/update":
                    if (string.IsNullOrEmpty(UpdateVersion)) { Reply(ctx, "10001", "暂无可用更新", null); return; }
                    string xml = string.Format("<Update><Ver>{0}</Ver><Type>1</Type><Explain>版本 {0}</Explain><UrlPath>{1}/book-user-provider/user/file/download/update.zip</UrlPath></Update>", UpdateVersion, host);
                    Reply(ctx, "0", "", xml);
                    break;
                default:
                    Reply(ctx, "10001", "未知接口", null);
                    break;
            }
        }

        private void Login(HttpListenerContext ctx, bool journal, string code, JObject req)
        {
            string phone = HardInfoClass.Decrypt((string)req["phone"]);
            string password = HardInfoClass.Decrypt((string)req["password"]);
            User user;
            if (!_users.TryGetValue(phone, out user)) { Reply(ctx, "10001", "用户不存在", null); return; }
            int failed;
            _failedLogins.TryGetValue(phone, out failed);
            // 连续三次密码错误后须带短信验证码登录
            if (failed >= 3 && (code == null || !_codes.ContainsKey(phone) || _codes[phone] != code))
            {
                Reply(ctx, "10054", "密码错误次数过多，请获取验证码后登录。", null);
                return;
            }
            bool ok = journal ? string.Equals(password, HardInfoClass.Md5Encrypt(user.Password), StringComparison.OrdinalIgnoreCase) : password == user.Password;
            if (!ok)
            {
                _failedLogins[phone] = failed + 1;
                Reply(ctx, "10001", "用户名或密码错误。", null);
                return;
            }
            _failedLogins.Remove(phone);
            _codes.Remove(phone);
            string token = Guid.NewGuid().ToString("N");
            _tokens[token] = user;
            Version client, server;
            bool update = Version.TryParse((string)req["clientVer"] ?? "", out client) && Version.TryParse(UpdateVersion, out server) && client < server;
            Reply(ctx, "0", "", new JObject
            {
                ["authToken"] = token,
                ["userName"] = user.Name,
                ["userId"] = user.Id,
                ["reviewEndTime"] = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"),
                ["updateTip"] = update,
                ["message"] = update ? "发现新版本 " + UpdateVersion + "，是否立即更新？" : ""
            });
        }

        private void ReviewApi(HttpListenerContext ctx, string op, System.Collections.Specialized.NameValueCollection q, byte[] body, User user)
        {
            Job job = null;
            string docId = op.StartsWith("getResult/") ? op.Substring("getResult/".Length) : q["docId"] ?? "";
            _jobs.TryGetValue(docId, out job);
            if (op.StartsWith("getResult/")) op = "getResult";
            switch (op)
            {
                case "getOssMode":
                    // "ftp" 模式即经 reviewUpload 以 HTTP 上传
                    Reply(ctx, "0", "", new JObject { ["ossModel"] = "ftp", ["bucketName"] = "", ["accessKey"] = "", ["secretKey"] = "", ["endPoint"] = "" });
                    break;
                case "getFileKey":
                    StoredFile f = _files.Values.FirstOrDefault(x => string.Equals(x.Md5, q["id"], StringComparison.OrdinalIgnoreCase));
                    Reply(ctx, "0", "", f == null ? null : new JObject { ["fileId"] = f.Id, ["filePath"] = "/review/" + f.Id + "/" + f.Name, ["id"] = f.Md5, ["fileName"] = f.Name, ["createTime"] = f.Time });
                    break;
                case "getSubjectList":
                    Reply(ctx, "0", "", new JArray(Subjects.Select(m => new JObject { ["id"] = m.Split(':')[0], ["name"] = m.Substring(m.IndexOf(':') + 1) })));
                    break;
                case "checkSameReviewTask":
                    if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                    bool running = _jobs.Values.Any(j => j.UserId == user.Id && j.FileName == q["fileName"] && j.FailCode == 0 && j.Polls < JobStates.Length);
                    Reply(ctx, running ? "10027" : "0", running ? "正在审校中，请勿重复提交。" : "", null);
                    break;
                case "bookReview":
                    if (user == null) { Reply(ctx, "10067", "登录信息已失效，请重新登录。", null); return; }
                    JObject req = JObject.Parse(Encoding.UTF8.GetString(body));
                    StoredFile file = _files.Values.FirstOrDefault(x => x.Id == (string)req["fileId"] || ("/review/" + x.Id + "/" + x.Name) == (string)req["filePath"]);
                    if (file == null) { Reply(ctx, "10001", "文件不存在，请重新上传。", null); return; }
                    if (Used(user) >= DailyLimit)
                    {
                        Reply(ctx, "10038", string.Format("您每日可使用的审校次数上限为{0}次，今日已使用{1}次。", DailyLimit, Used(user)), null);
                        return;
                    }
                    _used[user.Id + DateTime.Today.ToString("yyyyMMdd")] = Used(user) + 1;
                    job = new Job { Id = Guid.NewGuid().ToString("N"), UserId = user.Id, FileName = (string)req["fileName"] };
                    Review(job, file, (string)req["reviewType"] ?? "", (int)req["senLengthLimit"], (string)req["fileName"] ?? file.Name);
                    _jobs[job.Id] = job;
                    Reply(ctx, "0", "", job.Id);
                    break;
                case "getBookReviewState":
                    if (job == null) { Reply(ctx, "10001", "任务不存在", null); return; }
                    job.Polls++;
                    int state = job.FailCode != 0 && job.Polls > 1 ? job.FailCode : JobStates[Math.Min(job.Polls, JobStates.Length) - 1];
                    Reply(ctx, "0", "", new JObject { ["jobState"] = state, ["jobStateMessage"] = state == job.FailCode ? job.FailMessage : "" });
                    break;
                case "getResult":
                    if (job == null || job.Result == null || job.Polls < JobStates.Length) { Reply(ctx, "10001", "任务未完成", null); return; }
                    Reply(ctx, "0", "", job.Result);
                    break;
                case "deleteBookReviewTask":
                    if (job == null) { Reply(ctx, "10001", "任务不存在", null); return; }
                    _jobs.Remove(docId);
                    Reply(ctx, "0", "", null);
                    break;
                default:
                    Reply(ctx, "10001", "未知接口", null);
                    break;
            }
        }

        /// <summary>审校：由上传文件的文字按 ReviewRules 计数，生成标记 PDF、报告 PDF 与查重明细。</summary>
        private void Review(Job job, StoredFile file, string reviewType, int senLengthLimit, string fileName)
        {
            if (Encoding.GetEncoding(28591).GetString(file.Data).Contains("/Encrypt"))
            {
                job.FailCode = 24; job.FailMessage = "文档解密失败";
                return;
            }
            List<string> pages = ReviewRules.ExtractPages(file.Data);
            if (pages.All(p => p.Trim().Length == 0))
            {
                job.FailCode = 26; job.FailMessage = "提取文档内容为空";
                return;
            }
            JArray dup;
            Dictionary<string, List<string>> found = ReviewRules.Check(pages, reviewType, senLengthLimit, out dup);
            JObject counts = new JObject();
            foreach (var kv in found) counts[kv.Key] = kv.Value.Count;
            counts["total"] = found.Values.Sum(v => v.Count);
            counts["reviewTypes"] = found.Values.Count(v => v.Count > 0);
            StoredFile mark = Store(Path.GetFileNameWithoutExtension(fileName) + "_mark.pdf", ReviewRules.Pdf(ReviewRules.MarkLines(fileName, found)));
            StoredFile report = Store(Path.GetFileNameWithoutExtension(fileName) + "_report.pdf", ReviewRules.Pdf(ReviewRules.ReportLines(fileName, found)));
            job.Result = new JObject
            {
                ["report"] = new JObject { ["bookReviewCount"] = counts, ["finishTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["pdfMarkId"] = mark.Id, ["reportId"] = report.Id },
                ["docsim"] = new JObject { ["detail"] = dup }
            };
        }

        private StoredFile Upload(HttpListenerContext ctx, System.Collections.Specialized.NameValueCollection q, byte[] body)
        {
            string name = q["fileName"] ?? "upload.pdf";
            string type = ctx.Request.ContentType ?? "";
            if (type.StartsWith("multipart/form-data"))
            {
                // 取第一个带文件名的部分
                string boundary = "--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"');
                string text = Encoding.GetEncoding(28591).GetString(body);
                int head = text.IndexOf("filename=\"");
                int start = text.IndexOf("\r\n\r\n", head) + 4;
                int end = text.IndexOf("\r\n" + boundary, start);
                name = Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(text.Substring(head + 10, text.IndexOf('"', head + 10) - head - 10)));
                body = body.Skip(start).Take(end - start).ToArray();
            }
            return Store(Path.GetFileName(name), body);
        }

        private StoredFile Store(string name, byte[] data)
        {
            string md5;
            using (var h = System.Security.Cryptography.MD5.Create())
            {
                md5 = BitConverter.ToString(h.ComputeHash(data)).Replace("-", "");
            }
            StoredFile f = new StoredFile { Id = Guid.NewGuid().ToString("N"), Name = name, Md5 = md5, Data = data, Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            _files[f.Id] = f;
            return f;
        }

        private int Used(User user)
        {
            int used;
            _used.TryGetValue(user.Id + DateTime.Today.ToString("yyyyMMdd"), out used);
            return used;
        }

        private User UserOf(HttpListenerContext ctx)
        {
            string token = ctx.Request.Headers["token"] ?? "";   // BrabeDex.Common.Http.TokenHeader
            User user;
            _tokens.TryGetValue(token, out user);
            return user;
        }

        /// <summary>升级包：内含 setup.exe（本程序自身及其依赖，不带参数运行时只打印用法）。</summary>
        private static byte[] UpdateArchive()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    zip.CreateEntryFromFile(typeof(ReviewServer).Assembly.Location, "setup.exe");
                    zip.CreateEntryFromFile(typeof(JToken).Assembly.Location, "Newtonsoft.Json.dll");
                }
                return ms.ToArray();
            }
        }

        private static void Reply(HttpListenerContext ctx, string status, string message, JToken data)
        {
            JObject reply = new JObject { ["status"] = status, ["message"] = message, ["data"] = data };
            Send(ctx, Encoding.UTF8.GetBytes(reply.ToString(Formatting.None)), "application/json; charset=utf-8");
        }

        private static void Send(HttpListenerContext ctx, byte[] data, string type)
        {
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
