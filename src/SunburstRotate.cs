/*
 * Spins this UI element about its forward axis forever, through -360 degrees every 30 seconds,
 * using LeanTween with unlimited repeats.
 */
using UnityEngine;

public class SunburstRotate : MonoBehaviour
{
    private RectTransform sunburstRectTransform;
    private void Start(){
        sunburstRectTransform = gameObject.GetComponent<RectTransform>();
        RotationBegin();
    }

    void Update()
    {

    }

    private void RotationBegin(){
        LeanTween.rotateAround(sunburstRectTransform, Vector3.forward, -360, 30).setRepeat(-1);
    }
}
