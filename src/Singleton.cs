using UnityEngine;

/// <summary>
/// One instance of T for the whole run, made on first use; it outlives scene loads.
/// </summary>
public class Singleton<T> where T : class, new()
{
    static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new T();
            }

            return m_instance;
        }
    }
}
