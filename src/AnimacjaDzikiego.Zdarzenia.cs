/*
 * Holds the character's animation-event handlers and an animator trigger setter. One handler turns
 * the held weapon 180 degrees about Y, another hands the throw to KolizjeZasoby, and KolizjeZasoby
 * calls UstawGotowoscRzutu after a pick-up to fire "trRzut".
 */
using UnityEngine;

public partial class AnimacjaDzikiego : MonoBehaviour
{
    public float wspolczynnikZmianyPredkosci = 1f;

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
        anim.SetTrigger("trRzut");
    }

    void Update()
    {
        
    }
}
