namespace Utility
{
    /// <summary>
    /// Anything kept by its ID.
    /// </summary>
    public interface IHaveID<T>
    {
        T ID { get; }
    }
}
