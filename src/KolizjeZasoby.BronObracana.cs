/*
 * Stores the weapon object and, once one is assigned, caches the material of its child mesh named
 * g_manaImport for later use.
 */
using UnityEngine;

public partial class KolizjeZasoby : MonoBehaviour
{
    private GameObject bronObracana;
    private Material paskManiMat;
    public GameObject BronObracana
    {
        set
        {
            bronObracana = value;
            // Cleared after a throw: there are no children to look through.
            if (bronObracana == null)
                return;
            // Inactive children are skipped here; if several children match, the last one's
            // material is kept.
            foreach (Transform x in bronObracana.GetComponentsInChildren<Transform>())
            {
                if (x.name == "g_manaImport")
                {
                    paskManiMat = x.GetComponent<SkinnedMeshRenderer>().material;
                }
            }

        }
        get { return bronObracana; }
    }
}
