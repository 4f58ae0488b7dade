using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// The one component of type T, made on first use on an object that survives level loads.
    /// </summary>
    public class wSingleton<T> where T : Component
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
