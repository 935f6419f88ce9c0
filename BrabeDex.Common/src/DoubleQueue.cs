/*
 * Nodes and their numbers sit in two parallel lists at the same index. Each Add relinks every node
 * into a ring in insertion order, so neighbours follow the order of Add calls, not the number
 * values.
 */
using System.Collections.Generic;

namespace BrabeDex.Common
{
    /// <summary>
    /// 首尾相接的双向队列：结果窗格顶部“上一项/下一项”按检查的序号取相邻的检查
    /// </summary>
    public class DoubleQueue<T>
    {
        private readonly List<DbNode<T>> _nodes = new List<DbNode<T>>();
        private readonly List<int> _numbers = new List<int>();

        /// <summary>
        /// 按序号从小到大加入，number为该项的序号（从1起）
        /// </summary>
        public void Add(T data, int number)
        {
            _nodes.Add(new DbNode<T>(data));
            _numbers.Add(number);
            for (int i = 0; i < _nodes.Count; i++)
            {
                // With 1, 2 and 3 added in that order, 3's Next is 1 and 1's Prev is 3; a lone
                // node links to itself.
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
        /// 序号为number的项的前一项
        /// </summary>
        public DbNode<T> GetPrevNode(int number)
        {
            // An unknown number gives IndexOf -1 and the list indexer throws; with duplicate
            // numbers the first match wins.
            return _nodes[_numbers.IndexOf(number)].Prev;
        }

        /// <summary>
        /// 序号为number的项的后一项
        /// </summary>
        public DbNode<T> GetNextNode(int number)
        {
            return _nodes[_numbers.IndexOf(number)].Next;
        }
    }
}
