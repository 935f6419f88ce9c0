/*
 * One data slot with Prev and Next links, which DoubleQueue wires into a ring.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 双向队列的节点
    /// </summary>
    public class DbNode<T>
    {
        public T Data;
        public DbNode<T> Prev;
        public DbNode<T> Next;

        public DbNode(T data)
        {
            Data = data;
        }
    }
}
