/// <summary>
/// Declares a factory contract and a pool that creates items, steps forward and back through them,
/// and frees them.
/// </summary>
public interface ICreator<T>
{
    T Create();
}

public interface IObjectPool<T> 
{
    T Create();

    T Next();
    T Prev();

    void Free(T item);
}
