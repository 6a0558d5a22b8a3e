// Stand-in for the underwater camera image effect: nothing is drawn.
using UnityEngine;

public class UnderwaterEffect : MonoBehaviour
{
}
