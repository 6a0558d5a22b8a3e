/*
 * Spawns a LifeAdd marker at the pointer under GameUI and tweens it toward Timer over one second
 * while halving its scale. It destroys the marker when the tween completes, and in arcade mode it
 * also grants one life.
 */
using UnityEngine;

public class AddLifeWhenSliced : AbstractSliceHandler {
	public GameObject LifeAdd;
	GameObject lifeUI;

	public override void handleSlice(GameObject[] results) {

		Vector2 swordPos = ComboHandler.GetSwordPosition();
		
		lifeUI = Instantiate(LifeAdd, swordPos, 
		                     Quaternion.Euler(new Vector3(0, 0, 0)));
		lifeUI.name = "LifeAdd";
		lifeUI.transform.parent = GameObject.Find("GameUI").transform;
		
		LeanTween.move(lifeUI.gameObject, GameObject.Find("Timer").gameObject.transform.position, 1).setOnComplete(AddTimeComplete);	
		LeanTween.scale(lifeUI.gameObject, new Vector3 (0.5f, 0.5f, 0.5f), 1);
		
		if (GameObject.Find("Player").GetComponent<PlayerControllerArcade>()) {
			PlayerControllerArcade.livesRemaining += 1;
		}
	}
	
	void AddTimeComplete(){
		Destroy(lifeUI);
	}
}
