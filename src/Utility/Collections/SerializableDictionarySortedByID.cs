using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utility.Collections
{
    /// <summary>
    /// Sorted dictionary whose JSON is the list of its values; after reading, each value is keyed by
    /// its ID.
    /// </summary>
    [Serializable]
    public class SerializableDictionarySortedByID<TKey, TValue> : SortedDictionary<TKey, TValue>, ISerializationCallbackReceiver
        where TValue : IHaveID<TKey>
    {
        [SerializeField]
        private List<TValue> values = new List<TValue>();

        public void OnBeforeSerialize()
        {
            values = new List<TValue>(Values);
        }

        public void OnAfterDeserialize()
        {
            Clear();
            foreach (var value in values)
            {
                this[value.ID] = value;
            }
        }
    }
}
