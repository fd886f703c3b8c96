/*
 * An undirected 2D edge: two edges are equal when they join the same points in either order.
 */
using UnityEngine;

namespace Geometry.MeshGeometry
{
	public struct Edge
	{
		public readonly Vector2 a;

		public readonly Vector2 b;

		public Edge(Vector2 a, Vector2 b)
		{
			this.a = a;
			this.b = b;
		}

		public bool Equals(Edge edge)
		{
			// The reversed comparison makes Edge(p,q) equal to Edge(q,p).
			return (a == edge.a && b == edge.b) || (a == edge.b && b == edge.a);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Edge)) return false;
			var edge = (Edge) obj;
			return (a == edge.a && b == edge.b) || (a == edge.b && b == edge.a);
		}

		public override int GetHashCode()
		{
			// XOR is symmetric, so swapped endpoints give the same hash, in keeping with the
			// equality rule.
			return a.GetHashCode() ^ b.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("Edge [{0}, {1}] - [{2}, {3}]", a.x, a.y, b.x, b.y);
		}
	}
}
