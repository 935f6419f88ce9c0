/*
 * Forwards messages to whatever handlers are subscribed to _uiLogEvent, tagging each with a color:
 * black for Info, red for Error and both Exception overloads. With no subscriber, every call
 * returns without doing anything.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace FrameWork.Logging
{
    public delegate void UiLogEvent(object obj, Color color);

    public static class UiLog
    {
        /// <summary>
        /// Holds the combined handler list behind the event; null means there are no subscribers.
        /// </summary>
        private static UiLogEvent _uiLogEventHandler;

        /// <summary>
        /// 事件注册
        /// </summary>
        public static event UiLogEvent _uiLogEvent
        {
            // Synchronized on a static accessor locks on the UiLog type, so concurrent subscribe
            // and unsubscribe calls do not lose each other's handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _uiLogEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _uiLogEventHandler -= value;
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        /// <param name="obj"></param>
        public static void Info(object obj)
        {
            if (_uiLogEventHandler != null)
            {
                _uiLogEventHandler(obj, Color.Black);
            }
        }
        public static void Error(object obj)
        {
            if (_uiLogEventHandler != null)
            {
                _uiLogEventHandler(obj, Color.Red);
            }
        }

        /// <summary>
        /// 异常
        /// </summary>
        /// <param name="ex"></param>
        public static void Exception(System.Exception ex)
        {
             if (_uiLogEventHandler != null)
            {
                _uiLogEventHandler(ex.ToString(), Color.Red);
            }
        }

        /// <summary>
        /// 异常
        /// </summary>
        /// <param name="ex"></param>
        public static void Exception(object obj,System.Exception ex)
        {
            if (_uiLogEventHandler != null)
            {
                // A null obj prints as empty text, giving ":" followed by the exception text.
                _uiLogEventHandler(obj + ":" + ex.ToString(), Color.Red);
            }
        }
    }
}
