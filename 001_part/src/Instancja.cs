using UnityEngine;
using UnityEngine.SceneManagement;

public class Instancja : MonoBehaviour
{
    public static Instancja instancja;
    public static string tagPortal;
    public static bool fTeleportacja;

    private void Awake()
    {
        // The first instance is kept; any later copy destroys its own object.
        if (instancja == null)
        {
            instancja = this;
        }
        else if (instancja != this)
        {
            Destroy(gameObject);
        }
        Cursor.lockState = CursorLockMode.Locked;
        // Also reached by a copy just marked for destruction, which is then removed anyway.
        DontDestroyOnLoad(gameObject);
    }
}
