/*
 * Spawns the explosion prefab at this object's position and penalizes the player. Arcade mode
 * loses 100 lives and time attack loses 10 seconds; the two checks run independently.
 */
using UnityEngine;

public class ExplosionOnSlice : AbstractSliceHandler {
	public GameObject explosion;
	
	public override void handleSlice(GameObject[] results) {
		GameObject explode = Instantiate(explosion, this.gameObject.transform.position,
		                              Quaternion.Euler(new Vector3(0, 0, 0)));
		explode.name = "Explosion";

		if (GameObject.Find("Player").GetComponent<PlayerControllerArcade>()) {
			PlayerControllerArcade.livesRemaining -= 100;
		}

		if (GameObject.Find("Player").GetComponent<PlayerControllerTimeAttack>()) {
			PlayerControllerTimeAttack.secondsRemaining -= 10;	
        }
    }
}
