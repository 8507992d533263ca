/*
 * Keeps one object alive across scene loads. The first instance survives and later copies destroy
 * themselves. Its static fields carry the portal tag and the teleport flag from one scene to the
 * next.
 */
using UnityEngine;

public class Instancja : MonoBehaviour
{
    //wzorzec singleton
    public static Instancja instancja;
    public static string tagPortal;
    public static bool fTeleportacja;

    private void Awake()
    {
        if (instancja == null)
        {
            DontDestroyOnLoad(gameObject);
            instancja = this;
        }
        else if (instancja != this)
        {
            Destroy(gameObject);
        }
        Cursor.lockState = CursorLockMode.Locked;
    }
}
