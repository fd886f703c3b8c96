using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Scene singleton: Instance is the live one in the scene, else a new GameObject carrying T
    /// that is kept across scene loads. Once destroyed, Instance stays null.
    /// </summary>
    public abstract class AbstractMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static bool Destroyed { get; private set; }

        public static T Instance
        {
            get
            {
                if (Destroyed) return null;
                if (instance != null) return instance;

                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    var holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<T>();
                }

                return instance;
            }
        }

        protected virtual void OnDestroy()
        {
            if (instance != this) return;
            instance = null;
            Destroyed = true;
        }
    }
}
