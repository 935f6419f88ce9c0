namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 连接符号检查修改时选用的连接符号
    /// </summary>
    public class JoinSymbol
    {
        public static readonly JoinSymbol Non = new JoinSymbol("");
        public static readonly JoinSymbol OneLongLine = new JoinSymbol("—");
        public static readonly JoinSymbol TwoLongLine = new JoinSymbol("——");
        public static readonly JoinSymbol HalfKreakLine = new JoinSymbol("~");
        public static readonly JoinSymbol WholeKreakLine = new JoinSymbol("～");
        public static readonly JoinSymbol ShortLine = new JoinSymbol("-");

        private JoinSymbol(string symbol)
        {
            Symbol = symbol;
        }

        public string Symbol { get; private set; }
    }
}
