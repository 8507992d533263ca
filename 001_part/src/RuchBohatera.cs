using UnityEngine;

public class RuchBohatera : MonoBehaviour
{
    public CharacterController kontroler;
    public Transform kamera;
    /// <summary>
    /// Gravity, speed, jump height and smoothing are set in the Inspector.
    /// </summary>
    public float g;
    public float v;
    public float wysSkoku;
    public float wygladzenie;
    public void Rzucaj()
    {
    }
    public void Skok()
    {
    }
}
