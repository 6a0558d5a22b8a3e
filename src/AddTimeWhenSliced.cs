/*
 * Plays the same spawn-and-fly marker animation with a TimeAdd prefab, destroying it when the move
 * finishes. It also adds ten seconds to whichever timed controller sits on Player and refreshes
 * the timer display.
 */
using UnityEngine;

public class AddTimeWhenSliced : AbstractSliceHandler {
	public GameObject TimeAdd;
	GameObject timeUI;
	
	public override void handleSlice(GameObject[] results) {
		Vector2 swordPos = ComboHandler.GetSwordPosition();
		
		timeUI = Instantiate(TimeAdd, swordPos, 
		                              Quaternion.Euler(new Vector3(0, 0, 0)));
		timeUI.name = "TimeAdd";
		timeUI.transform.parent = GameObject.Find("GameUI").transform;

		LeanTween.move(timeUI.gameObject, GameObject.Find("Timer").gameObject.transform.position, 1).setOnComplete(AddTimeComplete);	
		LeanTween.scale(timeUI.gameObject, new Vector3 (0.5f, 0.5f, 0.5f), 1);
		
		// Time attack is checked first; the hunter branch runs only when Player lacks that
		// component.
		if (GameObject.Find("Player").GetComponent<PlayerControllerTimeAttack>()) {
			PlayerControllerTimeAttack.secondsRemaining += 10;
			UserInterface.UpdateTimer();
		} else if (GameObject.Find("Player").GetComponent<PlayerControllerHunter>()) {
			PlayerControllerHunter.secondsRemaining += 10;
			UserInterface.UpdateTimer();
		}
	}
	
	void AddTimeComplete(){
		Destroy(timeUI);
	}
}
