using UnityEngine;

public partial class AnimacjaDzikiego : MonoBehaviour
{
    /// <summary>
    /// Values are sent to the Animator as the "Stan" integer, so the order and numbering must match
    /// the controller's transitions.
    /// </summary>
    public enum STAN_ANIMACJI
    {
        CZEKAJ = 0,
        SPACER,
        BIEG,
        CZOLGANIE,
        SKOK,
        RZUT
    }
    public STAN_ANIMACJI StanAnimacji
    {
        get { return stanAnimacji; }
        set
        {
            stanAnimacji = value;
            // In the throw state only the throwing parts show; the crouch body and the held spear
            // hide, and every other state does the reverse.
            bool fEnable = stanAnimacji == STAN_ANIMACJI.RZUT;
            // Includes inactive children so hidden parts can be shown again; the root object
            // itself is also in the list and stays active.
            foreach (Transform x in obrocKorpus.GetComponentsInChildren<Transform>(true))
            {
                if (x.name == "DzikBCrouch")
                {
                    x.gameObject.SetActive(!fEnable);
                }
                else if (x.name == "Dzik_DzidaImportD")
                {
                    x.gameObject.SetActive(!fEnable);
                }
                else if (x != obrocKorpus.transform)
                {
                    x.gameObject.SetActive(fEnable);
                }
            }
            // The Animator reads the enum as an int, so the order of STAN_ANIMACJI values must
            // match the intStanAnimacji transitions.
            anim.SetInteger("intStanAnimacji", (int)stanAnimacji);
        }
    }
    private STAN_ANIMACJI stanAnimacji;
    private Animator anim;
    private GameObject obrocKorpus;
    void Start()
    {
        anim = GetComponent<Animator>();
        obrocKorpus = transform.GetChild(0).gameObject;
        // Runs after the child lookup, because the setter reads obrocKorpus; setting the state
        // before Start would fail.
        StanAnimacji = STAN_ANIMACJI.BIEG;
    }
    /// <summary>
    /// The checks run walk, run, crawl, so the last held key wins. With _constV 2.5 the factors are
    /// 2.5, 6.25 and 1.25.
    /// Only the run state scales playback: with factor 1 and _constV 16 the speed is 1, and at 8 it
    /// is 0.5. Other states keep the last speed.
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

        switch (stanAnimacji)
        {
            case STAN_ANIMACJI.CZEKAJ:
                anim.SetInteger("Stan", (int)STAN_ANIMACJI.CZEKAJ);
                break;
            case STAN_ANIMACJI.SPACER:
                anim.SetInteger("Stan", (int)STAN_ANIMACJI.SPACER);
                break;
            case STAN_ANIMACJI.BIEG:
                anim.SetInteger("Stan", (int)STAN_ANIMACJI.BIEG);
                anim.speed = wspolczynnikZmianyPredkosci*_constV/16f;
                break;
            case STAN_ANIMACJI.CZOLGANIE:
                anim.SetInteger("Stan", (int)STAN_ANIMACJI.CZOLGANIE);
                break;
            case STAN_ANIMACJI.SKOK:
                anim.SetInteger("Stan", (int)STAN_ANIMACJI.SKOK);
                break;
            case STAN_ANIMACJI.RZUT:
                anim.SetInteger("Stan", (int)STAN_ANIMACJI.RZUT);
                break;
        }
        fStanTerazny = true;
        iCzasAni = 0;
    }
    bool fStanTerazny;
    int iCzasAni;
}
