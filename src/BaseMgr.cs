using UnityEngine;

/// <summary>
/// A plain singleton, made on first use.
/// </summary>
public class BaseMgr<T> where T : new()
{
    private static T instance;

    public static T Instance()
    {
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }
}

/// <summary>
/// A scene singleton: finds or makes one GameObject named after T that carries T.
/// </summary>
public class MonoBaseMgr<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance()
    {
        if (instance == null)
        {
            GameObject obj = GameObject.Find(typeof(T).Name);
            if (obj == null)
            {
                obj = new GameObject(typeof(T).Name);
            }
            instance = obj.GetComponent<T>();
            if (instance == null)
            {
                instance = obj.AddComponent<T>();
            }
        }
        return instance;
    }
}
