/*
 * Moves the character in third person on a CharacterController. Each frame it reads the grounded
 * state, then turns and moves the character relative to the camera's yaw. It then starts a jump,
 * switches to the throw animation on Fire1, and finally applies gravity and the vertical move.
 * Ruch also drives AnimacjaDzikiego's state and reads the walking speed back from it.
 */
using UnityEngine;

public class RuchBohatera : MonoBehaviour
{

    public CharacterController kontroler;
    public Transform kamera;

    public float g = -9.8f;
    public float v = constV;
    public float wysSkoku = 2f;
    private bool fGrunt;
    Vector3 wektorPredkosci = Vector3.zero;
    public float wygladzenie = 0.1f;
    const float constV = 2.5f;
    private float buforBiezacegoWygladzania;


    public void Rzucaj()
    {
        if (Input.GetAxis("Fire1") != 0)
        {
            GetComponent<AnimacjaDzikiego>().StanAnimacji = AnimacjaDzikiego.STAN_ANIMACJI.RZUT;
        }
    }
    public void Skok()
    {
        if (fGrunt == true && Input.GetAxis("Jump") != 0)
        {
            // The launch speed sqrt(-2·g·h) reaches height wysSkoku. With -9.8 and 2, this gives
            // sqrt(39.2), about 6.26.
            wektorPredkosci.y = Mathf.Sqrt(-2 * g * wysSkoku);
            GetComponent<AnimacjaDzikiego>().StanAnimacji = AnimacjaDzikiego.STAN_ANIMACJI.SKOK;
        }
    }
    private void Spadaj()
    {
        wektorPredkosci.y += g * Time.deltaTime;
        if ((fGrunt == true) && (wektorPredkosci.y < 0))
        {
            // While grounded, downward speed is pinned at -2 instead of building up. This keeps
            // the controller pressed down so isGrounded keeps reporting contact.
            wektorPredkosci.y = -2f;
        }
        kontroler.Move(wektorPredkosci * Time.deltaTime);
    }

    private void Ruch()
    {
        float poziom = Input.GetAxis("Horizontal");
        float glebia = Input.GetAxis("Vertical");
        // Normalizing makes diagonal input as fast as straight input. Any nonzero input then has
        // magnitude 1, so the 0.05 check only separates no input from some input.
        Vector3 kierunek = new Vector3(poziom, 0f, glebia).normalized;

        if(kierunek.magnitude >= 0.05f)
        {
            // Atan2(x,z) gives the input heading measured from forward, and the camera yaw is
            // added to it. For example, input to the right with the camera at 90 gives 180.
            float katCelu = Mathf.Atan2(kierunek.x, kierunek.z) * Mathf.Rad2Deg + kamera.eulerAngles.y;
            // The body turn eases over about wygladzenie seconds, and its rate carries between
            // frames in buforBiezacegoWygladzania. The movement below uses the target angle
            // directly.
            float aktualnyKat = Mathf.SmoothDampAngle(transform.eulerAngles.y, katCelu, ref buforBiezacegoWygladzania, wygladzenie);
            transform.rotation = Quaternion.Euler(0f, aktualnyKat, 0f);
            
            Vector3 kierunekRuchu = Quaternion.Euler(0f, katCelu, 0f) * Vector3.forward;
            kontroler.Move(kierunekRuchu.normalized * v * Time.deltaTime);

            if (GetComponent<AnimacjaDzikiego>().StanAnimacji == AnimacjaDzikiego.STAN_ANIMACJI.CZEKAJ)
            {
                GetComponent<AnimacjaDzikiego>().StanAnimacji = AnimacjaDzikiego.STAN_ANIMACJI.SPACER;
                GetComponent<AnimacjaDzikiego>().wspolczynnikZmianyPredkosci = constV;
            }

            GetComponent<AnimacjaDzikiego>().PrzelaczAnimacje(constV);
            // The speed then follows the coefficient that AnimacjaDzikiego holds after
            // PrzelaczAnimacje.
            v = GetComponent<AnimacjaDzikiego>().wspolczynnikZmianyPredkosci;
        }
        else
        {
            GetComponent<AnimacjaDzikiego>().StanAnimacji = AnimacjaDzikiego.STAN_ANIMACJI.CZEKAJ;
        }

    }

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Grounded state is read once, so Skok and Spadaj see the same value; it comes from the
        // previous frame's Move.
        fGrunt = kontroler.isGrounded;
        Ruch();
        Skok();
        Rzucaj();
        // Spadaj runs last, so a jump speed set in Skok moves the character in the same frame.
        Spadaj();
    }
}
