using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    [SerializeField]
    private string nazwaScenyCelu;
    [SerializeField]
    private string tagPortaluCelu;
    [SerializeField]
    private bool fGraczJestNaScenie;

    //other obiekt, ktory wtargnal w obaszar, w ktorym stoimy
    private void OnTriggerEnter(Collider other)
    {
        //jesli wtargnal nie obiek z tagiem Player, to opuszczamy metode poleceniem return
        if (other.tag != "Player")
        {
            return;
        }
        else
        {
            //jesli gracz przechodzi przez portal, to zapisuz tag tego portalu
            Instancja.tagPortal = tagPortaluCelu;

        }
    }

    /// <summary>
    /// Loading happens here rather than on enter. The static fTeleportacja stops the scene from
    /// loading again while the player stays inside, and it is reset on exit.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag != "Player")
        {
            return;
        }
        if (Instancja.fTeleportacja == false)
        {
            SceneManager.LoadScene(nazwaScenyCelu);
            Instancja.fTeleportacja = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "Player")
        {
            return;
        }
        else
        {
            //gdy gracz opuści Portal, to wyczyz tag
            Instancja.tagPortal = null;
            Instancja.fTeleportacja = false;
        }
    }


    void Start()
    {
        
    }

    /// <summary>
    /// Every portal runs this until it first finds the player, so fGraczJestNaScenie must start
    /// false.
    /// </summary>
    void FixedUpdate()
    {
        //Poniższa instrukcja warunkowa uruchamia się, gdy gracz pojawia się na scenie docelowej
        //i rozpoczyna ją od stojącego portalu
        if (fGraczJestNaScenie == false)
        {
            GameObject gracz = GameObject.FindGameObjectWithTag("Player");
            if (gracz != null)
            {
                GameObject portal = null;
                if (Instancja.tagPortal != null)
                {
                    //uznając, że każdy portal na scenie ma tag odpowiadający tagowi z obiektu instancja
                    portal = GameObject.FindGameObjectWithTag(Instancja.tagPortal);
                }
                
                // Only the position is copied and rotation is kept. If no tag is stored or nothing
                // has it, the player stays at the spawn point.
                if (portal != null)
                {
                    gracz.transform.position = portal.transform.position;
                }
                //gracz się pojawił, więc wstaw wartość logiczną prawda dla fGraczJestNaScenie
                fGraczJestNaScenie = true;
            }
            
        }
    }
}
