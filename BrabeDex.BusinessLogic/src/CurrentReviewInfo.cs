namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 一次字词审校的结果
    /// </summary>
    public class CurrentReviewInfo
    {
        public bool IsReviewSuccess;
        public bool IsContinueReview;
        public bool IsSendReviewMessage;
        public int CurrentReivewErrorCount;
    }
}
