using UnityEngine;

/// <summary>
/// Base for the game's manager components. Instance returns the live object of T in the scene,
/// found on first use and found again once that object is gone (each scene has its own copy).
/// </summary>
public class CSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }
            return m_Instance;
        }
    }
}
