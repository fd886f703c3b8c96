namespace Utility
{
    /// <summary>
    /// Plain singleton: the instance is made with new T() on first use of Instance.
    /// </summary>
    public abstract class AbstractSingleton<T> where T : new()
    {
        private static T instance;

        public static T Instance
        {
            get { return instance ?? (instance = new T()); }
        }
    }
}
