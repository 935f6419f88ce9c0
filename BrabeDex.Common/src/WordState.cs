/*
 * Turns Word screen updating off for a batch job and restores it afterwards. Call SaveInitState
 * first, then FinalState, and InitState when the job is done.
 */
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Common
{
    /// <summary>
    /// 批量操作文档前记下Word的状态（屏幕刷新），操作时关闭刷新，结束后还原
    /// </summary>
    public class WordState
    {
        private readonly Word.Application _application;
        /// <summary>
        /// Defaults to true, so InitState turns updating on if SaveInitState was never called.
        /// </summary>
        private bool _screenUpdating = true;

        public WordState(Word.Application application)
        {
            _application = application;
        }

        public void SaveInitState()
        {
            _screenUpdating = _application.ScreenUpdating;
        }

        public void FinalState()
        {
            _application.ScreenUpdating = false;
        }

        public void InitState()
        {
            _application.ScreenUpdating = _screenUpdating;
        }
    }
}
