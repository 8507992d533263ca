using System.Reflection;
using UnityEngine;
using Xunit;

// Every test plays the start's scenes through its commands, from a fresh game one frame in.
public class Testy
{
    public Testy()
    {
        Engine.objects.Clear();
        Input.axes.Clear();
        Cursor.lockState = CursorLockMode.None;
        Instancja.instancja = null;
        Instancja.tagPortal = null;
        Instancja.fTeleportacja = false;
        Gra.Zaladuj("Polana");
        Gra.Wykonaj("klatki 1");
    }

    static GameObject Obiekt(string nazwa) => Engine.objects.Find(o => o.name == nazwa);
    static GameObject Bohater => GameObject.FindGameObjectWithTag("Player");
    static AnimacjaDzikiego Animacja => Bohater.GetComponent<AnimacjaDzikiego>();
    static GameObject Trzymana => Bohater.GetComponent<KolizjeZasoby>().BronObracana;

    static void Graj(params string[] polecenia)
    {
        foreach (string p in polecenia)
        {
            Gra.Wykonaj(p);
        }
    }

    static void Blisko(Vector3 oczekiwany, Vector3 wektor) => Assert.True((oczekiwany - wektor).magnitude < 1e-3f, $"{oczekiwany} != {wektor}");

    [Fact]
    public void ChodzenieWzdluzKamery()
    {
        Obiekt("Kamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        Graj("os Vertical 1", "klatki 10");
        Assert.True(Bohater.transform.position.x > 0.4f);
        Assert.Equal(0, Bohater.transform.position.z, 3);
        float kierunek = Bohater.transform.eulerAngles.y;
        Assert.True(kierunek > 45 && kierunek < 90, $"{kierunek}");
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.SPACER, Animacja.StanAnimacji);
        Graj("os Vertical 0", "klatki 1");
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.CZEKAJ, Animacja.StanAnimacji);
    }

    [Fact]
    public void PodniesienieDzidy()
    {
        Graj("dotknij Dzida");
        Assert.Null(Obiekt("Dzida"));
        Assert.Same(Obiekt("SlotBroniPrawy").transform, Trzymana.transform.parent);
        Assert.True(Trzymana.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("trRzut", Bohater.GetComponent<Animator>().triggers);
        FieldInfo pasek = typeof(KolizjeZasoby).GetField("paskManiMat", BindingFlags.Instance | BindingFlags.NonPublic);
        Material mana = Trzymana.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material;
        Assert.Same(mana, pasek.GetValue(Bohater.GetComponent<KolizjeZasoby>()));
    }

    [Fact]
    public void TrzymanaDzidaZostajeWRece()
    {
        Graj("dotknij Dzida", "klatki 5");
        Rigidbody rb = Trzymana.GetComponent<Rigidbody>();
        Assert.True(rb.isKinematic && !rb.useGravity);
        Blisko(Obiekt("SlotBroniPrawy").transform.position, Trzymana.transform.position);
    }

    [Fact]
    public void RzutDzida()
    {
        Graj("dotknij Dzida", "zdarzenie eventsObrocDzide");
        Blisko(Bohater.transform.forward, Trzymana.transform.forward);
        Vector3 poza = Trzymana.transform.position;
        Graj("zdarzenie eventsRzucaj");
        Assert.Null(Trzymana);
        GameObject dzida = Obiekt("Dzida(Clone)");
        Assert.True(dzida.GetComponent<RuchDzidy>().fRuch);
        Blisko(poza, dzida.transform.position);
        Blisko(Bohater.transform.forward * 12, dzida.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void LotIWbicieDzidy()
    {
        Graj("dotknij Dzida", "zdarzenie eventsObrocDzide", "zdarzenie eventsRzucaj", "klatki 5");
        GameObject dzida = Obiekt("Dzida(Clone)");
        Rigidbody rb = dzida.GetComponent<Rigidbody>();
        Assert.True(rb.velocity.y < 0);
        Blisko(rb.velocity.normalized, dzida.transform.forward);
        Graj("zderz Dzida(Clone)");
        Vector3 miejsce = dzida.transform.position;
        Graj("klatki 5");
        Assert.True(rb.isKinematic && !rb.useGravity && !dzida.GetComponent<RuchDzidy>().fRuch);
        Blisko(miejsce, dzida.transform.position);
    }
}
