using System.Drawing;
using System.Windows.Forms;

namespace NMJToolbox2
{
    internal static class NativeMethods
    {
        /// <summary>
        /// While a node is dragged over the tree, scrolls it one node up when the mouse is near its
        /// top edge and one node down when near its bottom edge, so nodes out of view can be reached.
        /// Uses the TreeView's own members (no user32), so it works the same on every platform.
        /// </summary>
        public static void Scroll(TreeView treeView)
        {
            if (treeView == null || treeView.Nodes.Count == 0)
                return;

            Point pt = treeView.PointToClient(Control.MousePosition);
            int iEdge = treeView.ItemHeight;
            TreeNode tnTop = treeView.TopNode;

            if (pt.Y < iEdge && tnTop != null)
            {
                if (tnTop.PrevVisibleNode != null)
                    tnTop.PrevVisibleNode.EnsureVisible();
            }
            else if (pt.Y > treeView.ClientSize.Height - iEdge)
            {
                TreeNode tnBottom = treeView.GetNodeAt(new Point(1, treeView.ClientSize.Height - iEdge / 2));
                if (tnBottom != null && tnBottom.NextVisibleNode != null)
                    tnBottom.NextVisibleNode.EnsureVisible();
            }
        }
    }
}
