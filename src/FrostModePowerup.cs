/*
 * Runs a timed slow-motion frost effect tied to this object's lifetime. Start turns it on for ten
 * seconds: it sets PlayerController.FrostMode, plays this object's audio sources, tweens the
 * camera's FrostEffect up to 0.3, halves the time scale and schedules its own destruction.
 * OnDestroy reverses all of this and restores the time scale from PlayerController.gameSpeed.
 */
using UnityEngine;

public class FrostModePowerup : MonoBehaviour {
	GameObject MainCamera;

	void Start () {
		MainCamera = GameObject.Find ("Main Camera");
		StartTheFrost(10);
	}


  public void StartTheFrost(int runtime=5) {
		PlayerController.FrostMode = true;
		AudioSource[] audios = GetComponents<AudioSource>();
		foreach(AudioSource audio in audios) {
			audio.Play();
		}
    Debug.Log("***** STARTING THE FROST");
		Destroy(gameObject,runtime);
		MainCamera.GetComponent<FrostEffect>().FrostAmount = 0f;
		MainCamera.GetComponent<FrostEffect>().enabled = true;

		LeanTween.value(gameObject, updateFrostAmount, 0f, .3f, 1f);
		Time.timeScale = 0.5f;
		// Halving the physics step along with the time scale keeps physics updating as often in
		// real time as at the default 0.02.
		Time.fixedDeltaTime = 0.01f;

  }
	
  void StopTheFrost() {
    Debug.Log("***** STOPPING THE FROST");
		PlayerController.FrostMode = false;
		AudioSource[] audios = GetComponents<AudioSource>();
		foreach(AudioSource audio in audios) {
			audio.Stop();
		}
		LeanTween.value(gameObject, updateFrostAmount, .4f, 0f, 1f);
		if (MainCamera) MainCamera.GetComponent<FrostEffect>().enabled = false;
		Time.timeScale = PlayerController.gameSpeed;
		Time.fixedDeltaTime = PlayerController.gameSpeed*0.02F;
	}

	void updateTimeAmount(float time) {
		Time.timeScale = time;
	}
	void updateFrostAmount(float FrostAmount) {
		MainCamera.GetComponent<FrostEffect>().FrostAmount = FrostAmount;
	}
	void OnDestroy() {
		StopTheFrost();
		if (MainCamera) MainCamera.GetComponent<FrostEffect>().enabled = false;
	}

}
