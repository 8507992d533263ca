/*
 * Handles the character's controller hits and its spear. A hit on a "dzida"-tagged body picks the
 * spear up into the right-hand slot, and any other rigidbody is pushed away horizontally.
 * RzucajDzida, reached from the animation event, swaps the held spear for a free copy of the first
 * prefab flying forward. Every spawned spear ignores the "Gracz" layer.
 */
using UnityEngine;

public partial class KolizjeZasoby : MonoBehaviour
{
    [SerializeField]
    private float silaWartosc;
    [SerializeField]
    private GameObject slotBroniPrawy;
    [SerializeField]
    private GameObject[] prafbBroni;

    public void RzucajDzida()
    {
        // The spear spawns at the held spear's pose, so BronObracana must already be set; a spear
        // has to be picked up before any throw.
        GameObject dzida = Instantiate(prafbBroni[0], BronObracana.transform.position, BronObracana.transform.rotation);
        Destroy(BronObracana);
        BronObracana = null;
        dzida.GetComponent<RuchDzidy>().fRuch = true;
        // The spear moves at 12 units per second along its forward axis, and RuchDzidy keeps it
        // aligned with its velocity while fRuch is true.
        dzida.GetComponent<Rigidbody>().velocity = dzida.transform.forward * 12;

        LayerMask mask = LayerMask.GetMask("Gracz");
        dzida.GetComponent<CapsuleCollider>().excludeLayers = mask;
    }

    private void KolizjaDzida(ControllerColliderHit hit)
    {
        // Picking up destroys the spear that was touched, and the one already held, and makes a fresh
        // one in the right-hand slot. The new one is kinematic and parented, so it follows the hand.
        Destroy(hit.gameObject);
        if (BronObracana != null)
            Destroy(BronObracana);
        GameObject dzida = Instantiate(prafbBroni[0], slotBroniPrawy.transform.position, 
                                                      slotBroniPrawy.transform.rotation);
        dzida.transform.SetParent(slotBroniPrawy.transform);
        dzida.GetComponent<Rigidbody>().useGravity = false;
        dzida.GetComponent<Rigidbody>().isKinematic = true;

        LayerMask mask = LayerMask.GetMask("Gracz");
        dzida.GetComponent<CapsuleCollider>().excludeLayers = mask;

        GetComponent<AnimacjaDzikiego>().UstawGotowoscRzutu();
        BronObracana = dzida;
    }

    //ControllerColliderHit hit - nazwa parametru metodu
    //ControllerColliderHit - typ parametru
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Only hits on objects with a rigidbody are handled, so static colliders are ignored.
        Rigidbody body = hit.collider.attachedRigidbody;
        if (body != null)
        {
            // The spear check runs first and returns, so a spear is picked up and never pushed.
            if(hit.gameObject.tag == "dzida")
            {
                KolizjaDzida(hit);
                return;
            }
            // The offset runs from the character to the hit object with y zeroed. For example,
            // (3,1,4) becomes (3,0,4), which normalizes to (0.6,0,0.8) before scaling by
            // silaWartosc. A purely vertical offset becomes zero and gives no push.
            Vector3 pchnieciePredkosc = hit.gameObject.transform.position - transform.position;
            pchnieciePredkosc.y = 0;
            pchnieciePredkosc.Normalize();
            body.AddForceAtPosition(pchnieciePredkosc * silaWartosc, transform.position, ForceMode.Impulse);
        }   
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
