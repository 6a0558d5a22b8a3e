/*
 * Runs a timed party powerup. Start sets PlayerController.PartyMode and runs the party for ten
 * seconds: it plays this object's particles and audio and sets EmojiLauncher.TimeToLaunch to 0.2.
 * Destruction after the runtime stops them, restores 0.5 and clears the flag.
 */
using UnityEngine;

public class PartyModePowerup : MonoBehaviour {
	void Start () {
		PlayerController.PartyMode = true;
		StartTheParty(10);
	}


  public void StartTheParty(int runtime=5) {
		this.GetComponent<ParticleSystem>().Play();
		AudioSource[] audios = GetComponents<AudioSource>();
		foreach(AudioSource audio in audios) {
			audio.Play();
		}
    Debug.Log("***** STARTING THE PARTY");
    this.GetComponent<ParticleSystem>().Play();
    GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().TimeToLaunch = 0.2f;
    Destroy(this.gameObject, runtime);
  }
	
  void StopTheParty() {
    Debug.Log("***** STOPPING THE PARTY");
    this.GetComponent<ParticleSystem>().Stop();
		AudioSource[] audios = GetComponents<AudioSource>();
		foreach(AudioSource audio in audios) {
			audio.Stop();
		}
		GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().TimeToLaunch = 0.5f;
	}

	void OnDestroy() {
		StopTheParty();
		PlayerController.PartyMode = false;
	}

}
