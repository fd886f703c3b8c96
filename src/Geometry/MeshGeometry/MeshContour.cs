/*
 * A node in a MeshContourTree that records its depth, its parent's ID and its children's IDs
 * instead of object references. Nodes are linked with AppendTo, and ToString resolves child IDs
 * through the owning tree to print the subtree.
 */
using System.Collections.Generic;
using System.Text;

namespace Geometry.MeshGeometry
{
    public class MeshContour
    {
        private readonly MeshContourTree graph;

        /// <summary>
        /// Depth in the tree. IsEven and IsOdd test its parity.
        /// </summary>
        public int Level;

        public HashSet<int> Children = new HashSet<int>();

        /// <summary>
        /// -1 means no parent has been set.
        /// </summary>
        public int Parent = -1;

        public MeshContour(MeshContourTree graph, int id)
        {
            this.graph = graph;
            ID = id;
        }

        public MeshContour(MeshContourTree graph, int id, int level) : this(graph, id)
        {
            Level = level;
        }

        public int ID { get; private set; }

        public bool IsEven
        {
            get { return Level % 2 == 0; }
        }

        public bool IsOdd
        {
            // Written as != 0 rather than == 1 so negative levels, where % gives -1, still count
            // as odd.
            get { return Level % 2 != 0; }
        }

        public bool HasChildren(int id)
        {
            return Children.Contains(id);
        }

        /// <summary>
        /// Sets the link on both sides. A null parent is ignored, and an earlier parent's Children
        /// set is not updated.
        /// </summary>
        public void AppendTo(MeshContour parent)
        {
            if (parent == null) return;

            Parent = parent.ID;
            parent.Children.Add(ID);
        }

        /// <summary>
        /// Prints the subtree recursively, with each node on a new line, indented by one tab per
        /// level. A root with children 1 and 2 at level 1 yields "\n0\n\t1\n\t2".
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("\n");
            for (int i = 0; i < Level; i++)
            {
                builder.Append("\t");
            }
            builder.Append(ID);
            foreach (var childId in Children)
            {
                builder.Append(graph.FindById(childId));
            }
            return builder.ToString();
        }
    }
}
