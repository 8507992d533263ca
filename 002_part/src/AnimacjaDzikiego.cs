using UnityEngine;

/// <summary>
/// Spear actions arrive as animation events, and the movement state is pushed to the Animator as an
/// integer.
/// </summary>
public class AnimacjaDzikiego : MonoBehaviour
{
    public enum STAN_ANIMACJI {CZEKAJ, SPACER, BIEG, CZOLGANIE, SKOK, RZUT}
    private Animator animator;
    private STAN_ANIMACJI stanAnimacji;
    public float wspolczynnikZmianyPredkosci = 1f;

    /// <summary>
    /// Animation event that turns the held spear 180 degrees about Y, so a spear must be held when
    /// it fires.
    /// </summary>
    public void eventsObrocDzide()
    {
        GetComponent<KolizjeZasoby>().BronObracana.transform.Rotate(new Vector3(0, 180, 0));
    }

    public void eventsRzucaj()
    {
        GetComponent<KolizjeZasoby>().RzucajDzida();
    }
    public void UstawGotowoscRzutu()
    {
        animator.SetTrigger("trRzut");
    }

    public STAN_ANIMACJI StanAnimacji
    {
        get
        {
            return stanAnimacji;
        }

        set 
        {
            stanAnimacji = value;
            // The Animator reads the enum as an int, so the order of STAN_ANIMACJI values must
            // match the intStanAnimacji transitions.
            animator.SetInteger("intStanAnimacji", (int)stanAnimacji);
        }
    }

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// The checks run walk, run, crawl, so the last held key wins. With _constV 2.5 the factors are
    /// 2.5, 6.25 and 1.25.
    /// </summary>
    public void PrzelaczAnimacje(float _constV)
    {

        if (Input.GetAxis("Spacer") != 0)
        {
            StanAnimacji = STAN_ANIMACJI.SPACER;
            wspolczynnikZmianyPredkosci = _constV;
        }

        if(Input.GetAxis("Bieg") != 0)
        {
            StanAnimacji = STAN_ANIMACJI.BIEG;
            wspolczynnikZmianyPredkosci = 2.5f * _constV;
        }

        if (Input.GetAxis("Czolgaj") != 0)
        {
            StanAnimacji = STAN_ANIMACJI.CZOLGANIE;
            wspolczynnikZmianyPredkosci = 0.5f*_constV;
        }
    }

    void Update()
    {
        
    }
}
