/*
 * Shows two buttons that jump to the check before and after the current one. SetParms looks up the
 * current check's position number, asks the queue for its neighbouring nodes and labels the
 * buttons with their display names. A click raises QueueEvent.SelectNode with that neighbour's
 * key, so SetParms must run before either button is clicked. Load records the vertical scale,
 * which SizeChanged uses to place the buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrabeDex.Common;

namespace BrabeDex.Plugin.Journal
{
    public partial class QueueFrm : UserControl
    {
        public DbNode<string> _prevNode = null;
        public DbNode<string> _nextNode = null;

        /// <summary>
        /// Stays 1 until Load runs, so any resize before that lays out unscaled.
        /// </summary>
        private float _scaleY = 1;

        /// <summary>
        /// Maps each check key to one pair of display text and queue position. Only the first pair
        /// is read, and every neighbour's Data must also be a key here or the lookup throws.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> _queueData = new Dictionary<string, Dictionary<string, int>>()
                                                                         {
                                                                             {"CorrigendumButton", new Dictionary<string, int>(){{ "字词符号检查", 1}} },
                                                                             {"DupCheck", new Dictionary<string, int>(){{ "上下文查重", 2}} },
                                                                             {"SerialCheck", new Dictionary<string, int>(){{ "文章逻辑检查", 3}} },
                                                                             {"KnowledgeCheck", new Dictionary<string, int>(){{ "知识检查", 4}} },
                                                                             {"FormatCheck", new Dictionary<string, int>(){{ "格式检查", 5}} },
                                                                             {"JourSerialCheck", new Dictionary<string, int>(){{ "期刊体例检查", 6}} }
                                                                         };

        public QueueFrm()
        {
            InitializeComponent();
        }

        public void SetParms(DoubleQueue<string> queue, string buttonId)
        {
            // For example, "DupCheck" gives position 2, which selects the neighbours.
            int i = _queueData[buttonId].First().Value;
            _prevNode = queue.GetPrevNode(i);
            _nextNode = queue.GetNextNode(i);
            string prevText = _queueData[_prevNode.Data].First().Key;
            string nextText = _queueData[_nextNode.Data].First().Key;
            BtPrev.Text = prevText;
            BtNext.Text = nextText;
        }

        private void BtPrev_Click(object sender, EventArgs e)
        {
            QueueEvent.SelectNode(new QueueEvent.NodeEventArgs(_prevNode.Data));
        }

        private void BtNext_Click(object sender, EventArgs e)
        {
            QueueEvent.SelectNode(new QueueEvent.NodeEventArgs(_nextNode.Data));
        }

        private void QueueFrm_Load(object sender, EventArgs e)
        {
            _scaleY = FormHandle.ScaleY(this);
            Height = BtPrev.Height + (int)(10 * _scaleY);
        }

        private void QueueFrm_SizeChanged(object sender, EventArgs e)
        {
            int h = (Height - BtPrev.Height) / 2;
            int w = BtPrev.Width + BtNext.Width;
            // With Width 445 and two 103-wide buttons, w is 206 and w2 is 59. At scale 1, 445 is
            // less than 486, so the middle branch puts BtPrev at 59 and BtNext at 275.
            int w2 = (Width - w)/4;
            // Too narrow for margins: pack both buttons from the left with scaled 5-pixel gaps.
            if (w2 < (int)(5*_scaleY))
            {
                BtPrev.Location = new Point((int) (5*_scaleY), h);
                BtNext.Location = new Point(BtPrev.Right + (int) (5*_scaleY), h);
            }
            else if (Width < w + (int)(280*_scaleY))
            {
                BtPrev.Location = new Point(w2, h);
                BtNext.Location = new Point(BtPrev.Right + 2 * w2 - (int)(5 * _scaleY), h);
            }
            else
            {
                // Wide case: the left offset is unscaled, and BtNext's right edge sits 75 scaled
                // pixels from the right.
                BtPrev.Location = new Point(70, h);
                BtNext.Location = new Point(Width - BtPrev.Width - (int)(75 * _scaleY), h);
            }
        }
    }
}
