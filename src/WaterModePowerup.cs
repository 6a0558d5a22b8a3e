/*
 * Turns on a timed water mode: gravity is flipped upward, every AudioSource on this object plays,
 * and the main camera's UnderwaterEffect is enabled. The object destroys itself after `runtime`
 * seconds, and OnDestroy then undoes these changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterModePowerup : MonoBehaviour {

    private void Start() {
        StartTheWater(15);
    }

    public void StartTheWater(int runtime = 5) {
        // With Start's 15-second runtime, the linear 20-second tween stops at destruction, three
        // quarters of the way to y = 150.
        LeanTween.moveY(gameObject, 150, 20).setEase(LeanTweenType.linear).setDelay(0);

        // Physics.gravity is scene-wide, so every rigidbody floats upward until StopTheWater runs.
        Physics.gravity = new Vector3(0, 1.0f, 0);
        foreach (AudioSource audio in this.GetComponents<AudioSource>()) {
            audio.Play();
        }
        GameObject.Find("Main Camera").GetComponent<UnderwaterEffect>().enabled = true;

        Debug.Log("***** STARTING THE WATER");
        Destroy(gameObject, runtime);
    }

    private void StopTheWater() {
        Physics.gravity = new Vector3(0, -12.5f, 0);

        Debug.Log("***** STOPPING THE WATER");

        foreach (AudioSource audio in this.GetComponents<AudioSource>()) {
            audio.Stop();
        }

        // Find returns null when no active object has that name, so the effect is disabled only
        // when both the camera and the component exist.
        if (GameObject.Find("Main Camera") && GameObject.Find("Main Camera").GetComponent(typeof(UnderwaterEffect))) {
            UnderwaterEffect underwaterScript = (UnderwaterEffect)GameObject.Find("Main Camera").GetComponent(typeof(UnderwaterEffect));
            if (underwaterScript) {
                underwaterScript.enabled = false;
            }
        }
    }

    private void OnDestroy() {
        StopTheWater();
    }
}
