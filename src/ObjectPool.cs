using System;
using System.Collections.Generic;

/// <summary>
/// Items made by the creator strategy and stepped through in order. Next makes a new item while
/// fewer than the pool's count exist, then wraps; Prev steps back and wraps.
/// </summary>
public abstract class ObjectPool<T> : IObjectPool<T>, IDisposable
{
    public readonly List<T> Objects = new List<T>();

    private readonly int count;
    private int current = -1;

    protected ObjectPool(int count)
    {
        this.count = count;
    }

    protected abstract CreatorStrategy<T> CreatorStrategy { get; }

    public T Create()
    {
        var item = CreatorStrategy.Create();
        Objects.Add(item);
        return item;
    }

    public T Next()
    {
        if (current + 1 >= Objects.Count && Objects.Count < count)
        {
            current = Objects.Count;
            return Create();
        }

        if (Objects.Count == 0) return default(T);
        current = (current + 1) % Objects.Count;
        return Objects[current];
    }

    public T Prev()
    {
        if (Objects.Count == 0) return default(T);
        current = (current <= 0 ? Objects.Count : current) - 1;
        return Objects[current];
    }

    public virtual void Free(T item)
    {
        var index = Objects.IndexOf(item);
        if (index < 0) return;
        Objects.RemoveAt(index);
        if (index <= current) current--;
    }

    /// <summary>
    /// Forgets every item and restarts the strategy.
    /// </summary>
    public virtual void Dispose()
    {
        Objects.Clear();
        current = -1;
        CreatorStrategy.Reset();
    }
}
