// The start: does the engine's part for the scripts on the stand-in in stubs/. It builds the two
// scenes in code, reads one command a line from standard input and prints what changed after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Name of the scene built last, set by Zbuduj; Zmiany prints it and the tests compare it.
/// </summary>
public static class Gra
{
    public static string scena;
    /// <summary>
    /// The values Zmiany printed last, by key; empty at start, so the first call prints every key.
    /// </summary>
    static Dictionary<string, string> poprzedni = new();

    // Each scene's portal: where it stands, its own tag, and the scene and portal it leads to.
    static readonly Dictionary<string, (Vector3 miejsce, string tag, string cel, string tagCelu)> portale = new()
    {
        ["Polana"] = (new Vector3(5, 0, 5), "PortalPolana", "Jaskinia", "PortalJaskinia"),
        ["Jaskinia"] = (new Vector3(-4, 0, 8), "PortalJaskinia", "Polana", "PortalPolana"),
    };

    public static void Main()
    {
        // The interpolated numbers in Zmiany, such as the heading and the animator speed, then
        // print with a dot whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Zaladuj("Polana");
        Zmiany();
        string linia;
        while ((linia = Console.ReadLine()) != null)
        {
            try
            {
                Wykonaj(linia);
            }
            catch (Exception e)
            {
                // As the engine logs a script's exception and goes on.
                Console.WriteLine("wyjatek: " + (e.InnerException ?? e).Message);
            }
            // Runs after a failed command too, so what changed before the exception still prints.
            Zmiany();
        }
    }

    /// <summary>
    /// LoadScene only records the scene as pending; the EndFrame that follows unloads what is not
    /// kept and calls Zbuduj, so without it nothing would be built.
    /// </summary>
    public static void Zaladuj(string nazwa)
    {
        SceneManager.builder = Zbuduj;
        SceneManager.LoadScene(nazwa);
        Engine.EndFrame();
    }

    public static void Wykonaj(string linia)
    {
        string[] s = linia.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (s.Length == 0)
        {
            return;
        }
        GameObject bohater = GameObject.FindGameObjectWithTag("Player");
        // The target is the first object on the scene named by the second word; the length check
        // keeps one-word commands from indexing past the array.
        GameObject cel = Engine.objects.Find(o => s.Length > 1 && o.name == s[1]);
        // The or-patterns all belong to is, so only the six commands that act on a target stop
        // here; os, klatki and zdarzenie run without one.
        if (cel == null && s[0] is "dotknij" or "wejdz" or "zostan" or "wyjdz" or "zderz" or "pokaz")
        {
            Console.WriteLine($"nie ma na scenie: {(s.Length > 1 ? s[1] : "")}");
            return;
        }
        switch (s[0])
        {
            // An axis keeps its value over later frames until another os command sets it; a number
            // that does not parse throws and Main reports it.
            case "os": Input.axes[s[1]] = float.Parse(s[2], CultureInfo.InvariantCulture); break;
            case "klatki": for (int i = int.Parse(s[1]); i > 0; i--) Engine.Frame(); break;
            // Reports to the hero that its controller ran into the target, as the engine does
            // during a Move.
            case "dotknij": bohater.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = cel.GetComponent<Collider>() }); break;
            // The three trigger commands send to the target, passing the hero's collider as the
            // one that entered, stayed or left.
            case "wejdz": cel.SendMessage("OnTriggerEnter", bohater.GetComponent<Collider>()); break;
            case "zostan": cel.SendMessage("OnTriggerStay", bohater.GetComponent<Collider>()); break;
            case "wyjdz": cel.SendMessage("OnTriggerExit", bohater.GetComponent<Collider>()); break;
            case "zderz": cel.SendMessage("OnCollisionEnter", new Collision()); break;
            // Calls the named method on the hero's scripts with no argument, as an animation event
            // would, for example zdarzenie eventsRzucaj.
            case "zdarzenie": bohater.SendMessage(s[1]); break;
            case "pokaz": Pokaz(cel); break;
            default: Console.WriteLine($"nieznane polecenie: {s[0]}"); break;
        }
        // The contacts and events fall within a frame, whose end removes the destroyed objects
        // and loads a requested scene.
        Engine.EndFrame();
    }

    static void Pokaz(GameObject o)
    {
        Rigidbody rb = o.GetComponent<Rigidbody>();
        Console.WriteLine($"{o.name}: pozycja {o.transform.position} obrot {o.transform.eulerAngles} aktywny {o.activeInHierarchy}"
            + (rb == null ? "" : $" predkosc {rb.velocity} kinematyczny {rb.isKinematic} grawitacja {rb.useGravity}"));
    }

    /// <summary>
    /// Snapshots the watched values as strings and prints those that are new or differ from the
    /// last snapshot; after os Vertical 1 and klatki 1 the position line prints but the scene line
    /// does not.
    /// </summary>
    static void Zmiany()
    {
        GameObject bohater = GameObject.FindGameObjectWithTag("Player");
        Animator anim = bohater.GetComponent<Animator>();
        GameObject bron = bohater.GetComponent<KolizjeZasoby>().BronObracana;
        var stan = new Dictionary<string, string>
        {
            ["scena"] = scena,
            ["pozycja"] = $"{bohater.transform.position} kierunek {bohater.transform.eulerAngles.y:0.0}",
            ["StanAnimacji"] = bohater.GetComponent<AnimacjaDzikiego>().StanAnimacji.ToString(),
            ["v"] = bohater.GetComponent<RuchBohatera>().v.ToString(),
            ["Animator"] = string.Join(" ", anim.integers.Select(p => $"{p.Key}={p.Value}").Concat(anim.triggers)) + $" speed={anim.speed:0.00}",
            ["dzida w rece"] = bron == null ? "brak" : bron.name,
            ["tagPortal"] = Instancja.tagPortal ?? "brak",
            ["fTeleportacja"] = Instancja.fTeleportacja.ToString(),
        };
        // Strings are compared, so a change too small to show at two decimals, or one decimal for
        // the heading, prints nothing.
        foreach (var (klucz, wartosc) in stan.Where(p => !poprzedni.TryGetValue(p.Key, out string b) || b != p.Value))
        {
            Console.WriteLine($"{klucz}: {wartosc}");
        }
        poprzedni = stan;
    }

    /// <summary>
    /// Called by EndFrame once the old scene's objects are gone; the name picks the portal from
    /// portale and an unknown name throws.
    /// </summary>
    static void Zbuduj(string nazwa)
    {
        scena = nazwa;
        var kamera = new GameObject("Kamera");
        kamera.transform.position = new Vector3(0, 2, -4);
        new GameObject("Instancja").AddComponent<Instancja>();

        // The Player tag is how Wykonaj, Zmiani and the tests find the hero.
        var bohater = new GameObject("Bohater") { tag = "Player" };
        GameObject korpus = Dziecko(bohater, "Korpus");
        Dziecko(korpus, "DzikBCrouch");
        Dziecko(korpus, "Dzik_DzidaImportD");
        Dziecko(korpus, "DzikRzut");
        GameObject slot = Dziecko(bohater, "SlotBroniPrawy");
        // The spear lies in the hand pointing back; the turn event points it forward for the throw.
        slot.transform.localPosition = new Vector3(0.3f, 1, 0);
        slot.transform.localRotation = Quaternion.Euler(0, 180, 0);
        bohater.AddComponent<Animator>();
        var ruch = bohater.AddComponent<RuchBohatera>();
        ruch.kontroler = bohater.AddComponent<CharacterController>();
        ruch.kamera = kamera.transform;
        bohater.AddComponent<AnimacjaDzikiego>();
        var kolizje = bohater.AddComponent<KolizjeZasoby>();
        Pole(kolizje, "silaWartosc", 5f);
        Pole(kolizje, "slotBroniPrawy", slot);
        // This spear is unloaded at once, so it stays off the scene as an asset; the one at (2, 0,
        // 2) is the one to pick up.
        Pole(kolizje, "prafbBroni", new[] { Engine.Unload(Dzida(Vector3.zero)) });

        var p = portale[nazwa];
        var portal = new GameObject("Portal") { tag = p.tag };
        portal.transform.position = p.miejsce;
        portal.AddComponent<CapsuleCollider>().isTrigger = true;
        var skrypt = portal.AddComponent<Portal>();
        Pole(skrypt, "nazwaScenyCelu", p.cel);
        Pole(skrypt, "tagPortaluCelu", p.tagCelu);

        Dzida(new Vector3(2, 0, 2));
        var beczka = new GameObject("Beczka");
        beczka.transform.position = new Vector3(-2, 0, 3);
        beczka.AddComponent<Rigidbody>();
        beczka.AddComponent<CapsuleCollider>();
    }

    /// <summary>
    /// Builds a spear named Dzida with the dzida tag; its child's material is the one KolizjeZasoby
    /// keeps after a pickup, as PodniesienieDzidy checks.
    /// </summary>
    static GameObject Dzida(Vector3 miejsce)
    {
        var dzida = new GameObject("Dzida") { tag = "dzida" };
        dzida.transform.position = miejsce;
        dzida.AddComponent<Rigidbody>();
        dzida.AddComponent<CapsuleCollider>();
        dzida.AddComponent<RuchDzidy>();
        Dziecko(dzida, "g_manaImport").AddComponent<SkinnedMeshRenderer>().material = new Material();
        return dzida;
    }

    static GameObject Dziecko(GameObject rodzic, string nazwa)
    {
        var dziecko = new GameObject(nazwa);
        dziecko.transform.SetParent(rodzic.transform);
        return dziecko;
    }

    // Sets a serialized private field, as the engine's loading does.
    static void Pole(object skrypt, string nazwa, object wartosc) =>
        skrypt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(skrypt, wartosc);
}
