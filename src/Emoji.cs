using UnityEngine;

public class Emoji : MonoBehaviour
{
	public Rigidbody rb;
	public Vector3 initialVelocity;
	public Sprite icon2D;

	Quaternion initialRotation;
	Quaternion finalRotation;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

		// Removes the emoji once it falls below -30 or rises above 20 in world Y.
		if (this.transform.position.y < -30 || this.transform.position.y > 20) {
			Destroy(this.gameObject);
		}
	}
	
	void FixedUpdate() {
	}

}
