/*
 * Keeps one instance across scene loads: the first to wake persists as traverScreen, and any later
 * copy destroys its own object.
 */
using UnityEngine;

public class TraverseScreenScript : MonoBehaviour
{
    public static TraverseScreenScript traverScreen;
    public static bool isMusic;
    void Awake()
    {
        if (traverScreen == null)
        {
            DontDestroyOnLoad(gameObject);
            traverScreen = this;
        }
        else if (traverScreen != this)
        {
            Destroy(gameObject);
        }
    }
}
