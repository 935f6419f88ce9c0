/*
 * Static entry point for writing debug, exception and timing entries through one shared ILog that
 * the Factory builds from configuration the first time Log is used. Every public method builds a
 * header from the machine name and the caller's type and method, read from the stack. It then
 * appends its own text and hands the whole string to that writer in a single Write call. Exception
 * overloads add the exception text and, in some overloads, a parameter section; CountTime adds
 * seconds and a bar of underscores.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace FrameWork.Logging
{
    /// <summary>
    /// 记录程序执行过程中的调试信息
    /// 配置通过app.config或web.config的configSection,Key-Value方式记录
    /// </summary>
    public static class Log
    {
        private static ILog _log = null;
        /// <summary>
        /// Read once, at type initialization, and put at the front of every entry.
        /// </summary>
        private static string _machineName = System.Environment.MachineName;

        /// <summary>
        /// Runs once before the first member of Log is used; if the Factory throws here, the
        /// runtime reports a TypeInitializationException on that call and every later one.
        /// </summary>
        static Log()
        {
            if (_log == null)
            {
                _log = (new Factory()).CreateLog();
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        /// <param name="str"></param>
        public static void Info(string str)
        {
            StackTrace st = new StackTrace();
            // Frame 0 is this method, so frame 1 is the caller whose declaring type and method
            // name go into the header.
            MethodBase method = st.GetFrame(1).GetMethod();
            _log.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str);
        }


        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        public static void Exception(System.Exception ex)
        {
            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            // A null exception is replaced with an empty one, so an entry is still written,
            // carrying the generic exception text.
            ex = ex ?? new System.Exception("");
            _log.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" +
                ex.ToString());
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="str"></param>
        public static void Exception(string str, System.Exception ex)
        {
            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            _log.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str + "\r\n" +
                ex.ToString());
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="str"></param>
        /// <param name="format">参数格式</param>
        /// <param name="args"></param>
        public static void Exception(string str, System.Exception ex, string format, params object[] args)
        {
            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            // The caller's format is appended after the header, so braces in str and in the
            // exception text are doubled to keep string.Format treating them as literal text.
            format = _machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" +
                (str + "\r\n" + ex.ToString()).Replace("{", "{{").Replace("}", "}}") + "\r\nparameter:\r\n" + format;
            // Example: str "a{1}", format "id={0}", args {5} give "a{1}" verbatim, then
            // "parameter:" and "id=5". A null args becomes an empty array, and a placeholder
            // without a matching argument makes string.Format throw to the caller.
            args = args ?? new object[] { };
            _log.Write(string.Format(format, args));
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="args"></param>
        public static void Exception(System.Exception ex, params ExceptionParemter[] args)
        {
            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            string pmString = ""; //参数集合

            // Each pair becomes name=value plus a comma: ("id",5) and ("name","x") yield
            // "id=5,name=x," with the trailing comma kept; no pairs leave the section empty.
            foreach (ExceptionParemter item in args)
            {
                // name=value1,
                pmString += (item.ParemeterName + "=" + item.ParemeterValue + ",");
            }

            _log.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" +
                ex.ToString() + "\r\nparameter:\r\n" + pmString);
        }

        /// <summary>
        /// 异常，非异常捕获点
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="str"></param>
        /// <param name="args"></param>
        public static void Exception(string str, System.Exception ex, params ExceptionParemter[] args)
        {
            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            ex = ex ?? new System.Exception("");
            string pmString = ""; //参数集合

            foreach (ExceptionParemter item in args)
            {
                // name=value1,
                pmString += (item.ParemeterName + "=" + item.ParemeterValue + ",");
            }

            _log.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str + "\r\n" +
                ex.ToString() + "\r\nparameter:\r\n" + pmString);
        }

        /// <summary>
        /// 运行时间统计信息
        /// </summary>
        /// <param name="timespan">运行时间 s</param>
        public static void CountTime(double timespan)
        {
            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            // The seconds value is written in the current culture's number format and followed on
            // the next line by the bar from GetChart.
            _log.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + timespan + "s\r\n" + GetChart(timespan));
        }

        /// <summary>
        /// 运行时间统计信息
        /// </summary>
        /// <param name="timespan">运行时间 s</param>
        public static void CountTime(string str, double timespan)
        {
            StackTrace st = new StackTrace();
            MethodBase method = st.GetFrame(1).GetMethod();
            _log.Write(_machineName + ":" + method.DeclaringType.FullName + "." + method.Name + "\r\n" + str + "\r\n" + timespan + "s\r\n" + GetChart(timespan));
        }

        /// <summary>
        /// Draws one underscore per 0.05 s, rounding to the nearest count and capping the time at
        /// 300 s (6000 underscores). Example: 1.23 s gives 24.6, rounded to 25, i.e. one full
        /// 20-underscore block plus 5 more. Negative times give an empty string.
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
