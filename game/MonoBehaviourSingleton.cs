using UnityEngine;

/// <summary>
/// One live T: Instance makes a game object holding a T when there is none yet, and a T that Awake
/// finds in the scene may set itself as the Instance.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_instance = null;

    public static T Instance {
        get {
            if (s_instance == null) {
                s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return s_instance;
        }
        set { s_instance = value; }
    }
}
