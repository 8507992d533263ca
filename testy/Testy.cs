/*
 * xUnit facts that drive the game through Gra's commands, then read scene objects and script
 * fields directly. The engine's object list, the input axes, the cursor and Instancja's statics
 * are static and outlive a test, so the constructor clears them before loading Polana again.
 * Obiekt, Bohater, Animacja and Trzymana look objects up afresh on each use, since a scene change
 * replaces them. The facts cover walking, gaits, jumping, the throw pose, the spear's pickup,
 * throw and flight, pushing, and the portals.
 */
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
        // With the camera turned 90 degrees about Y, forward input moves the hero along +x and
        // leaves z at 0.
        Obiekt("Kamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        Graj("os Vertical 1", "klatki 10");
        Assert.True(Bohater.transform.position.x > 0.4f);
        Assert.Equal(0, Bohater.transform.position.z, 3);
        float kierunek = Bohater.transform.eulerAngles.y;
        // After ten frames the heading is still short of 90, so the turn toward the movement is
        // eased rather than instant.
        Assert.True(kierunek > 45 && kierunek < 90, $"{kierunek}");
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.SPACER, Animacja.StanAnimacji);
        Graj("os Vertical 0", "klatki 1");
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.CZEKAJ, Animacja.StanAnimacji);
    }

    [Fact]
    public void ChodyOstatniKlawiszWygrywa()
    {
        Graj("os Vertical 1", "os Bieg 1", "klatki 1");
        Animator anim = Bohater.GetComponent<Animator>();
        Assert.Equal((int)AnimacjaDzikiego.STAN_ANIMACJI.BIEG, anim.integers["Stan"]);
        Assert.Equal((int)AnimacjaDzikiego.STAN_ANIMACJI.BIEG, anim.integers["intStanAnimacji"]);
        Assert.Equal(6.25f * 2.5f / 16f, anim.speed, 4);
        float z = Bohater.transform.position.z;
        Graj("klatki 1");
        // At 0.02 s a frame, a run covers 6.25 * 0.02 = 0.125 along z.
        Assert.Equal(6.25f * Time.deltaTime, Bohater.transform.position.z - z, 4);
        Graj("os Spacer 1", "os Czolgaj 1", "klatki 1");
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.CZOLGANIE, Animacja.StanAnimacji);
        // With all three gait axes at 1, the crawl wins and sets v to 1.25.
        Assert.Equal(1.25f, Bohater.GetComponent<RuchBohatera>().v, 4);
    }

    [Fact]
    public void SkokIPowrotNaZiemie()
    {
        Graj("os Jump 1", "klatki 1");
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.SKOK, Animacja.StanAnimacji);
        // A first jump frame at gravity 9.8 and height 2: sqrt(39.2) is about 6.261, less 0.196,
        // times 0.02 gives y of about 0.121.
        Assert.Equal((Mathf.Sqrt(2 * 9.8f * 2) - 9.8f * Time.deltaTime) * Time.deltaTime, Bohater.transform.position.y, 4);
        Graj("os Jump 0", "klatki 100");
        // Two seconds are enough to come down, and the controller's floor puts y back at exactly
        // 0.
        Assert.Equal(0, Bohater.transform.position.y);
    }

    [Fact]
    public void SkokWPowietrzuNicNieRobi()
    {
        float najwyzej = 0;
        Graj("os Jump 1");
        for (int i = 0; i < 40; i++)
        {
            Graj("klatki 1");
            najwyzej = System.Math.Max(najwyzej, Bohater.transform.position.y);
        }
        // The peak stays near 2 although Jump is held for all 40 frames, so pressing it in the air
        // adds no height.
        Assert.InRange(najwyzej, 1.9f, 2f);
    }

    [Fact]
    public void PostawaRzutu()
    {
        Graj("os Fire1 1", "klatki 1");
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.RZUT, Animacja.StanAnimacji);
        // Fire1 shows only the throw pose; releasing it hides that pose and shows the other two
        // again.
        Assert.True(Obiekt("DzikRzut").activeSelf);
        Assert.False(Obiekt("DzikBCrouch").activeSelf || Obiekt("Dzik_DzidaImportD").activeSelf);
        Graj("os Fire1 0", "klatki 1");
        Assert.False(Obiekt("DzikRzut").activeSelf);
        Assert.True(Obiekt("DzikBCrouch").activeInHierarchy && Obiekt("Dzik_DzidaImportD").activeInHierarchy);
    }

    [Fact]
    public void PodniesienieDzidy()
    {
        Graj("dotknij Dzida");
        // No object named Dzida remains on the scene after the pickup, while a spear sits under
        // SlotBroniPrawy.
        Assert.Null(Obiekt("Dzida"));
        Assert.Same(Obiekt("SlotBroniPrawy").transform, Trzymana.transform.parent);
        Assert.True(Trzymana.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("trRzut", Bohater.GetComponent<Animator>().triggers);
        // The private field is read through reflection and must be the held spear's own material.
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
        // The thrown copy starts where the turned spear was held and flies at 12 along the hero's
        // forward.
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
        // After five frames of flight the spear falls and points along its velocity.
        Blisko(rb.velocity.normalized, dzida.transform.forward);
        Graj("zderz Dzida(Clone)");
        Vector3 miejsce = dzida.transform.position;
        Graj("klatki 5");
        Assert.True(rb.isKinematic && !rb.useGravity && !dzida.GetComponent<RuchDzidy>().fRuch);
        Blisko(miejsce, dzida.transform.position);
    }

    [Fact]
    public void PchniecieZawszePoziome()
    {
        GameObject beczka = Obiekt("Beczka");
        beczka.transform.position = new Vector3(-2, 3, 3);
        Graj("dotknij Beczka");
        // The barrel at (-2, 3, 3) is pushed only sideways: (-2, 0, 3) / sqrt(13) * 5 is about
        // (-2.77, 0, 4.16), 5 being silaWartosc.
        Blisko(new Vector3(-2, 0, 3).normalized * 5, beczka.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void DotykBezRigidbodyNicNieRobi()
    {
        Graj("dotknij Portal");
        Assert.Null(Trzymana);
    }

    [Fact]
    public void PrzejsciePrzezPortal()
    {
        // Entering stores the target portal's tag; staying through a frame loads Jaskinia and puts
        // the hero at PortalJaskinia; leaving clears both statics.
        Graj("wejdz Portal");
        Assert.Equal("PortalJaskinia", Instancja.tagPortal);
        Graj("zostan Portal", "klatki 1", "zostan Portal");
        Assert.Equal("Jaskinia", Gra.scena);
        Blisko(GameObject.FindGameObjectWithTag("PortalJaskinia").transform.position, Bohater.transform.position);
        Graj("wyjdz Portal");
        Assert.Null(Instancja.tagPortal);
        Assert.False(Instancja.fTeleportacja);
    }

    [Fact]
    public void PortalReagujeTylkoNaGracza()
    {
        Collider beczka = Obiekt("Beczka").GetComponent<Collider>();
        // Messages are sent directly because Wykonaj always passes the hero's collider; EndFrame
        // would run any scene load they requested.
        Obiekt("Portal").SendMessage("OnTriggerEnter", beczka);
        Obiekt("Portal").SendMessage("OnTriggerStay", beczka);
        Engine.EndFrame();
        Assert.Null(Instancja.tagPortal);
        Assert.Equal("Polana", Gra.scena);
    }

    [Fact]
    public void BezZapisanegoTaguBohaterZostajeNaStarcie()
    {
        Graj("zostan Portal", "klatki 1");
        Assert.Equal("Jaskinia", Gra.scena);
        // Staying without entering first still changes the scene, but the hero keeps its start at
        // the origin.
        Blisko(Vector3.zero, Bohater.transform.position);
    }

    [Fact]
    public void SingletonPrzetrwaZmianeSceny()
    {
        GameObject pierwsza = Obiekt("Instancja");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Graj("zostan Portal", "klatki 1");
        // After the change exactly one Instancja object is on the scene and it is the first one.
        Assert.Same(pierwsza, Assert.Single(Engine.objects, o => o.name == "Instancja"));
        Assert.Same(pierwsza, Instancja.instancja.gameObject);
    }
}
