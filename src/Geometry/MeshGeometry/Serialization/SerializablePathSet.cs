/*
 * A serializable set of SerializablePath entries built from point arrays, with lookup by position
 * or by ID and an implicit conversion to a list of arrays. The constructor numbers paths by
 * enumeration order, so a path's ID equals its index in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Geometry.MeshGeometry.Serialization
{
    [Serializable]
    public class SerializablePathSet
    {
        [SerializeField]
        private List<SerializablePath> paths;

        private List<Vector2[]> verticesList;

        public SerializablePathSet()
        {
        }

        public SerializablePathSet(IEnumerable<Vector2[]> pathSet)
        {
            paths = new List<SerializablePath>();
            int index = 0;
            foreach (Vector2[] value in pathSet)
            {
                paths.Add(new SerializablePath(index++, value));
            }
        }

        public List<Vector2[]> AsList
        {
            // Cached on first use. Changes to paths after that are not reflected.
            get { return verticesList ?? (verticesList = paths.Select(p => p.Vertices).ToList()); }
        }

        public Vector2[] GetPath(int id)
        {
            // Indexes by list position, which matches the ID only while the numbering from the
            // constructor holds.
            return paths[id].Vertices;
        }

        public List<Vector2[]> GetPaths(List<int> ids)
        {
            // The result keeps the set's own order, not the order of ids, and a duplicate ID in
            // ids does not duplicate the path.
            return paths.Where(path => ids.Contains(path.ID)).Select(path => path.Vertices).ToList();
        }

        public static implicit operator List<Vector2[]>(SerializablePathSet pathSet)
        {
            return pathSet.AsList;
        }
    }
}
