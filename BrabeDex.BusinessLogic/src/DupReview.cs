namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 查重结果：重复句数与差异说明
    /// </summary>
    public class DupReview
    {
        public bool ReviewSuccessed;
        public int DupNum;
        public string Difference = "";
    }
}
