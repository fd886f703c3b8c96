/*
 * Declares a generic store of items keyed by unsigned integer IDs, with init and update hooks,
 * single and batch lookup by ID, and predicate search for one or all matches.
 */
using System;
using System.Collections.Generic;
using Utility;

namespace Content.Repository
{
    public interface IRepository<T> where T : IHaveID<uint>
    {
        void Init();
        
        void Update();
        
        void Add(T item);

        T Get(uint id);

        List<T> Get(List<uint> ids);

        T Find(Predicate<T> match);

        List<T> FindAll(Predicate<T> match);
    }
}
