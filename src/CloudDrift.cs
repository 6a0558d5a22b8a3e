/*
 * Ping-pongs the object along local X to driftDistance over driftTime seconds, endlessly.
 */
using UnityEngine;

public class CloudDrift : MonoBehaviour {
	public float driftDistance = 20;
	public float driftTime = 30;
	
	void Start () {
		LeanTween.moveLocalX(gameObject, driftDistance, driftTime).setLoopPingPong(-1);
	}
	
	void Update () {
	}

}
