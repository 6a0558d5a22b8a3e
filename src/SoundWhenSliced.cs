/*
 * On each slice, plays the AudioSource on the scene object named AudioSplat, if one exists.
 */
using UnityEngine;

public class SoundWhenSliced : AbstractSliceHandler
{
    public AudioClip clip;

    public override void handleSlice(GameObject[] results)
    {
        if(GameObject.Find("AudioSplat")){
            GameObject.Find("AudioSplat").GetComponent<AudioSource>().Play();
        }
    }
}
