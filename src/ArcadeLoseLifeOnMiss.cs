/*
 * Takes one arcade life the first frame this object drops below y 7.
 */
using UnityEngine;

public class ArcadeLoseLifeOnMiss : MonoBehaviour {
	bool OutOfFrame;
				
	void Update () {
		if (!OutOfFrame) {
			if (this.transform.position.y < 7) {
				PlayerControllerArcade.livesRemaining -= 1;
				OutOfFrame = true;
			}
		}
	}
}
