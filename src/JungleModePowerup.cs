using UnityEngine;

public class JungleModePowerup : MonoBehaviour {
	void Start () {
		// EmojiLauncher launches in bulk while this is set.
		PlayerController.JungleMode = true;
		Debug.Log("***** STARTING THE JUNGLE");
		// Runs 10 seconds; destroying the object ends the jungle through OnDestroy.
		Destroy(this.gameObject, 10);
	}

	void OnDestroy() {
		Debug.Log("***** STOPPING THE JUNGLE");
		PlayerController.JungleMode = false;
	}
}
