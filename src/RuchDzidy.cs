using UnityEngine;

public partial class RuchDzidy : MonoBehaviour
{
    private Rigidbody rb;
 

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // A spear held in the hand stays as the pick-up set it: kinematic and without gravity.
        if (transform.parent != null)
            return;
        rb.useGravity = true;
        rb.isKinematic = false;
    }

    // Update is called once per frame
    void Update()
    {
        //if flaga fRuch == false
        if (fRuch == false)
            return;
        // While flying, the spear points along its velocity.
        transform.rotation = Quaternion.LookRotation(rb.velocity.normalized);

    }

    private void OnCollisionEnter(Collision collision)
    {
        // On the first hit the spear freezes in place, kinematic and without gravity.
        fRuch = false;
        rb.velocity = Vector3.zero;
        rb.useGravity = false;
        rb.isKinematic = true;
        LayerMask mask = LayerMask.GetMask("Default");
        GetComponent<CapsuleCollider>().excludeLayers = mask;
    }
}
