// Stand-in for the frost camera image effect: holds its amount; nothing is drawn.
using UnityEngine;

public class FrostEffect : MonoBehaviour
{
    public float FrostAmount;
}
