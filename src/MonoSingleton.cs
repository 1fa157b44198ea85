using UnityEngine;

/// <summary>
/// Base of the MonoBehaviour singletons. instance finds the component in the scene, or makes a
/// GameObject named after the type to hold it, and calls Init once on the one it takes.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance;

    public static T instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_Instance == null)
                {
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    public virtual void Init()
    {
    }
}
