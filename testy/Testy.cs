using UnityEngine;
using Xunit;

public class Testy
{
    [Fact]
    public void ChodzenieWzdluzKamery()
    {
        Engine.objects.Clear();
        var kamera = new GameObject("Kamera");
        kamera.transform.rotation = Quaternion.Euler(0, 90, 0);
        var bohater = new GameObject("Bohater");
        new GameObject("Korpus").transform.SetParent(bohater.transform);
        bohater.AddComponent<Animator>();
        RuchBohatera ruch = bohater.AddComponent<RuchBohatera>();
        ruch.kontroler = bohater.AddComponent<CharacterController>();
        ruch.kamera = kamera.transform;
        AnimacjaDzikiego animacja = bohater.AddComponent<AnimacjaDzikiego>();
        Input.axes.Clear();
        Engine.Frame();
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.CZEKAJ, animacja.StanAnimacji);
        Input.axes["Vertical"] = 1;
        for (int i = 0; i < 10; i++)
        {
            Engine.Frame();
        }
        Assert.True(bohater.transform.position.x > 0.4f);
        Assert.Equal(0, bohater.transform.position.z, 3);
        Assert.Equal(AnimacjaDzikiego.STAN_ANIMACJI.SPACER, animacja.StanAnimacji);
    }
}
