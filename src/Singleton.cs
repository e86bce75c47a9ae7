using UnityEngine;

/// <summary>
/// Base of the scene managers. Instance and instance give the one live T of the loaded scene; a
/// destroyed one compares equal to null, so after a scene load the new one is found.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    public static T instance
    {
        get { return Instance; }
    }
}
