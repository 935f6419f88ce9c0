using System.Collections.Generic;

namespace BrabeDex.Common
{
    /// <summary>
    /// 首尾相接的双向队列：结果窗格顶部“上一项/下一项”按序号取相邻的检查
    /// </summary>
    public class DoubleQueue<T>
    {
        private readonly List<DbNode<T>> _nodes = new List<DbNode<T>>();

        public int Count { get { return _nodes.Count; } }

        public void Add(T data)
        {
            DbNode<T> node = new DbNode<T>(data);
            _nodes.Add(node);
            for (int i = 0; i < _nodes.Count; i++)
            {
                _nodes[i].Next = _nodes[(i + 1) % _nodes.Count];
                _nodes[i].Prev = _nodes[(i + _nodes.Count - 1) % _nodes.Count];
            }
        }

        /// <summary>
        /// 队列中只有data这一项
        /// </summary>
        public bool OnlySole(T data)
        {
            return _nodes.Count == 1 && EqualityComparer<T>.Default.Equals(_nodes[0].Data, data);
        }

        /// <summary>
        /// 第index项（从1起）的前一项
        /// </summary>
        public DbNode<T> GetPrevNode(int index)
        {
            return _nodes[(index - 1) % _nodes.Count].Prev;
        }

        /// <summary>
        /// 第index项（从1起）的后一项
        /// </summary>
        public DbNode<T> GetNextNode(int index)
        {
            return _nodes[(index - 1) % _nodes.Count].Next;
        }
    }
}
