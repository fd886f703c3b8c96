/// <summary>
/// Base factory for pools: subclasses must implement Reset, and Create returns default(T) unless
/// overridden.
/// </summary>
public abstract class CreatorStrategy<T> : ICreator<T>
{
    public abstract void Reset();

    public virtual T Create()
    {
        return default(T);
    }
}
