/*
 * Gives every content repository the same storage of items keyed by their uint ID, made lazily and
 * replaced as a whole by FromJSON. Lookups return default values or skip entries for missing IDs
 * instead of throwing, and Add keeps the first item stored for an ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utility;
using Utility.Collections;

namespace Content.Repository
{
    public abstract class AbstractRepository<T> : IRepository<T> where T : IHaveID<uint>
    {
        private RepositoryStorage<T> storage;
        public RepositoryStorage<T> Storage
        {
            // Builds an empty storage on first use, so a repository that never loaded JSON still
            // works.
            get
            {
                if (storage == null)
                {
                    Init();
                }

                return storage;
            }
        }

        public virtual void Init()
        {
            storage = new RepositoryStorage<T>();
        }

        /// <summary>
        /// Nothing to refresh here; a repository with a source to poll overrides it.
        /// </summary>
        public virtual void Update()
        {
        }

        public void Add(T item)
        {
            // A second item with the same ID is ignored, not swapped in.
            if (!Storage.ContainsKey(item.ID))
            {
                Storage.Add(item.ID, item);
            }
        }

        public T Get(uint id)
        {
            return Storage.ContainsKey(id) ? Storage[id] : default(T);
        }

        public List<T> Get(List<uint> ids)
        {
            // Keeps the order of ids and drops any ID not stored.
            var values = from i in ids where Storage.ContainsKey(i) select Get(i);
            return values.ToList();
        }

        public T Find(Predicate<T> match)
        {
            // Copies the values to a new list on every call.
            return Storage.Values.ToList().Find(match);
        }

        public List<T> FindAll(Predicate<T> match)
        {
            return Storage.Values.ToList().FindAll(match);
        }

        public string ToJSON()
        {
            return JsonUtility.ToJson(Storage, true);
        }

        public void FromJSON(string json)
        {
            try
            {
                // Replaces the whole storage; if parsing throws, the error is logged and the
                // previous storage stays.
                this.storage = JsonUtility.FromJson<RepositoryStorage<T>>(json);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }

    public class RepositoryStorage<T> : SerializableDictionarySortedByID<uint, T> where T : IHaveID<uint>
    {
    }


}
