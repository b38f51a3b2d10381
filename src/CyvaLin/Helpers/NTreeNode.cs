/*
 * A node of a general tree keeps an object in Data, its children in Nodes, and an optional
 * callback that releases node data. Clear flattens a subtree in preorder or postorder and passes
 * each node's Data to this node's callback, without removing any node from Nodes. Dispose does the
 * same for this node's own Data only. SearchTree is separate and walks a Windows Forms
 * TreeNodeCollection depth first for a matching Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyvaLin.Helpers
{
    public class NTreeNode : IDisposable
    {
        public delegate bool DeleteNodeDataMethod(object data);

        public enum TraversalMethod
        {
            Preorder,
            Postorder
        };

        // Searches the tree for a node with the given tag.
        // Not suitable for extraction into a parent class, since it uses the structure of the tree.
        public TreeNode SearchTree(TreeNodeCollection nodes, object nodeTag)
        {
            TreeNode foundNode = null;
            bool found = false;
            foreach (TreeNode tn in nodes)
            {
                // Both sides are typed object, so this is reference equality: two separately boxed
                // equal values do not match.
                if (tn.Tag == nodeTag)
                {
                    found = true;
                    foundNode = tn;
                }
                // Once a match is found, the children of later siblings are no longer searched;
                // when nothing matches, null is returned.
                if (found == false)
                {
                    foundNode = SearchTree(tn.Nodes, nodeTag);
                    if (foundNode != null)
                    {
                        found = true;
                    }
                }
            }
            return foundNode;
        }

        public List<NTreeNode> Nodes { get; private set; }
        public object Data { get; set; }

        public NTreeNode(DeleteNodeDataMethod deleteMethod)
        {
            this.deleteMethod = deleteMethod;
            Nodes = new List<NTreeNode>();
        }

        /// <summary>
        /// The callback used is this instance's, not treeNode's. For a root A with child B,
        /// preorder hands A then B to it, and postorder hands B then A.
        /// </summary>
        public void Clear(NTreeNode treeNode, TraversalMethod traversalMethod)
        {
            List<NTreeNode> treeNodes = new List<NTreeNode>();
            if (traversalMethod == TraversalMethod.Preorder)
            {
                GatherNodesDepthFirstPreorder(treeNode, ref treeNodes);
            }
            else
            {
                GatherNodesDepthFirstPostorder(treeNode, ref treeNodes);
            }

            if (deleteMethod != null)
            {
                foreach (NTreeNode tn in treeNodes)
                {
                    deleteMethod(tn.Data);
                }
            }
        }

        public static void GatherNodesDepthFirstPreorder(NTreeNode treeNode, ref List<NTreeNode> treeNodes)
        {
            // The same list is shared by every recursive call, so nodes are appended in visit
            // order.
            treeNodes.Add(treeNode);
            foreach (NTreeNode child in treeNode.Nodes)
            {
                GatherNodesDepthFirstPreorder(child, ref treeNodes);
            }
        }

        public static void GatherNodesDepthFirstPostorder(NTreeNode treeNode, ref List<NTreeNode> treeNodes)
        {
            foreach (NTreeNode child in treeNode.Nodes)
            {
                GatherNodesDepthFirstPostorder(child, ref treeNodes);
            }
            treeNodes.Add(treeNode);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Only this node's Data is released; child nodes are left alone.
            if (deleteMethod != null)
            {
                deleteMethod(Data);
            }
        }

        private DeleteNodeDataMethod deleteMethod;

        #endregion
    }

}
