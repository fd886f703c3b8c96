/*
 * A serializable, ID-tagged polyline of 2D points that converts implicitly to an array or a list.
 * The list form is a copy, created on first use and then reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Geometry.MeshGeometry.Serialization
{
    [Serializable]
    public class SerializablePath
    {
        public int ID;

        [SerializeField]
        private Vector2[] vertices;

        /// <summary>
        /// Not serialized, so the cached list is rebuilt after deserialization.
        /// </summary>
        private List<Vector2> verticesList;

        public SerializablePath()
        {
        }

        public SerializablePath(int id, Vector2[] path)
        {
            ID = id;
            vertices = path;
        }

        public Vector2[] Vertices
        {
            get { return vertices; }
        }

        public List<Vector2> AsList
        {
            // The copy is taken once, so later changes to the vertices array do not reach it.
            // Every caller gets the same list, so changes made through one caller are seen by the
            // others.
            get { return verticesList ?? (verticesList = new List<Vector2>(vertices)); }
        }

        public static implicit operator List<Vector2>(SerializablePath path)
        {
            return path.AsList;
        }

        public static implicit operator Vector2[](SerializablePath path)
        {
            // Returns the stored array itself, not a copy.
            return path.Vertices;
        }
    }
}
