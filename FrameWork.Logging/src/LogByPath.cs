/*
 * Writes the same kinds of entries as Log, but to a text file under a directory the caller passes
 * on every call. All methods share one cached writer and the path it was built for. Each call
 * first makes sure the writer matches its path, creating it on first use and replacing it when the
 * path differs. It then builds the header from the machine name and the calling method found on
 * the stack and writes the entry in one call. CountTime also appends a bar of underscores from
 * GetChart.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace FrameWork.Logging
{
    /// <summary>
    /// 记录程序执行过程中的调试信息
    /// 路径参数支持记录日志
    /// </summary>
    public static class LogByPath
    {
        /// <summary>
        /// Only the most recent path is cached. Alternating between two paths builds a new writer
        /// on every call, and the replaced writer is disposed.
        /// </summary>
        private static string _path = string.Empty;
        /// <summary>
        /// Null until the first call; every public method assigns it before writing, so Write is
        /// not reached while it is unset.
        /// </summary>
        private static ILog _logByPath = null;
        /// <summary>
        /// Read once, at type initialization, and put at the front of every entry.
        /// </summary>
        private static string _machineName = System.Environment.MachineName;

        /// <summary>
        /// 信息
        /// </summary>
        /// <param name="str"></param>
        public static void Info(string str, string path)
        {
            // First use: build the writer for this path; the Factory places the file at the path
            // combined with the configured FileName.
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                // Remembered so later calls can tell whether the directory changed.
                _path = path;
            }
            else
            {
                // string.Equals is ordinal and case-sensitive, so "C:\Logs" and "c:\logs" count as
                // different paths and cause the writer to be replaced.
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    // The replacement is built only after the old Txt has been closed; that cast
                    // holds because Txt is the only ILog the Factory returns.
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }
            StackTrace st = new StackTrace();
            // Frame 1 is the method that called LogByPath, not the path-handling code above.
            MethodBase method = st.GetFrame(1).GetMethod();
            _logByPath.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str);
        }


        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        public static void Exception(System.Exception ex, string path)
        {
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                _path = path;
            }
            else
            {
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }

            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            // A null exception still produces an entry, carrying the text of an empty exception.
            ex = ex ?? new System.Exception("");
            _logByPath.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" +
                ex.ToString());
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="str"></param>
        public static void Exception(string str, System.Exception ex, string path)
        {
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                _path = path;
            }
            else
            {
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }

            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            // The caller's text goes on its own line between the header and the exception text.
            _logByPath.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str + "\r\n" +
                ex.ToString());
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="str"></param>
        /// <param name="format">参数格式</param>
        /// <param name="args"></param>
        public static void Exception(string str, System.Exception ex, string format, string path, params object[] args)
        {
            // Same path check as in Info; it runs before the write so the entry lands under the
            // given directory.
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                _path = path;
            }
            else
            {
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }

            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            // Only the caller's format goes to string.Format; str and the exception text are
            // prepended as plain text.
            string prefix = _machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str + "\r\n" +
                ex.ToString() + "\r\nparameter:\r\n";
            args = args ?? new object[] { };
            // Example: format "id={0}" with args {7} yields "parameter:" then "id=7". A null
            // format logs an empty parameter section, and a placeholder with no argument makes
            // string.Format throw to the caller.
            _logByPath.Write(prefix + string.Format(format ?? string.Empty, args));
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="args"></param>
        public static void Exception(System.Exception ex, string path, params ExceptionParemter[] args)
        {
            // If the Factory throws here, for a target other than "txt", nothing is written and
            // the exception reaches the caller.
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                _path = path;
            }
            else
            {
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }

            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            string pmString = ""; //参数集合

            // Each pair is appended as name=value followed by a comma, e.g. ("id",5) gives
            // "id=5,"; with no pairs the section after "parameter:" is empty.
            foreach (ExceptionParemter item in args)
            {
                // name=value1,
                pmString += (item.ParemeterName + "=" + item.ParemeterValue + ",");
            }

            // The exception text comes before the parameter list, which keeps its trailing comma.
            _logByPath.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" +
                ex.ToString() + "\r\nparameter:\r\n" + pmString);
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="str"></param>
        /// <param name="args"></param>
        public static void Exception(string str, System.Exception ex, string path, params ExceptionParemter[] args)
        {
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                _path = path;
            }
            else
            {
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }

            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            string pmString = ""; //参数集合

            // Builds the same name=value list as the overload above; here it is written after the
            // caller's str line.
            foreach (ExceptionParemter item in args)
            {
                // name=value1,
                pmString += (item.ParemeterName + "=" + item.ParemeterValue + ",");
            }

            _logByPath.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str + "\r\n" +
                ex.ToString() + "\r\nparameter:\r\n" + pmString);
        }

        /// <summary>
        /// 运行时间统计信息
        /// </summary>
        /// <param name="timespan">运行时间 s</param>
        public static void CountTime(double timespan, string path)
        {
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                _path = path;
            }
            else
            {
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }

            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            // The layout is the header, the seconds value, then the underscore bar on its own
            // line.
            _logByPath.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + timespan + "s\r\n" + GetChart(timespan));
        }

        /// <summary>
        /// 运行时间统计信息
        /// </summary>
        /// <param name="timespan">运行时间 s</param>
        public static void CountTime(string str, double timespan, string path)
        {
            if (_logByPath == null)
            {
                _logByPath = (new Factory()).CreateLog(path);
                _path = path;
            }
            else
            {
                if (!_path.Equals(path))
                {
                    ((Txt)_logByPath).Dispose();
                    _logByPath = (new Factory()).CreateLog(path);
                    _path = path;
                }
            }

            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            // Same layout as above, with the caller's str inserted between the header and the
            // seconds.
            _logByPath.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str + "\r\n" + timespan + "s\r\n" + GetChart(timespan));
        }

        /// <summary>
        /// Same scale as Log.GetChart: 20 underscores per second, with time capped at 300 s.
        /// Example: 0.5 s gives 10 underscores; 2.04 s gives 40.8, rounded to 41, i.e. two full
        /// blocks plus one.
        /// </summary>
        private static string GetChart(double time)
        {
            int maxFlag = 20;
            int count = Convert.ToInt32((time > 300 ? 300 : time) * maxFlag);
            int lineCount = count / maxFlag;
            string left = "";

            for (int i = 0; i < lineCount; i++)
                left += "____________________";
            int yu = count % maxFlag;
            for (int j = 0; j < yu; j++)
                left += "_";

            return left;
        }
    }
}
