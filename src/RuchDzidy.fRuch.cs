/*
 * Adds one public flag, fRuch, to this partial class; it starts false.
 */
using UnityEngine;

public partial class RuchDzidy : MonoBehaviour
{
    public bool fRuch;
}
