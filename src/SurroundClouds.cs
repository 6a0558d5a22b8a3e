/*
 * Each frame, keeps this object over the "God" object on x and z while keeping its own height.
 */
using UnityEngine;

public class SurroundClouds : MonoBehaviour
{
    private GameObject theGod;

    void Start (){
        theGod = GameObject.Find("God");
    }
    void Update()
    {
        this.transform.position = new Vector3(theGod.transform.position.x, this.transform.position.y, theGod.transform.position.z);
    }
}
