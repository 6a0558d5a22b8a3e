/*
 * In hunter mode, slicing the object named like the first hunted entry scores a point, adds a
 * Rigidbody to that entry, advances the hunt and resets the timer to 15 s; any other slice during
 * play ends the game.
 */
using UnityEngine;

public class HuntWhenSliced : AbstractSliceHandler {
  private GameObject pc;
  void Start() {
    pc = GameObject.Find("Player");
  }
  public override void handleSlice(GameObject[] results) { 
    if (pc.GetComponent<PlayerControllerHunter>()) {
      if (gameObject.name == PlayerControllerHunter.hunted[0].name) {
        PlayerController.AddScore(1);
        PlayerControllerHunter.hunted[0].AddComponent<Rigidbody>();
		PlayerControllerHunter.MoveItMoveIt();
        PlayerControllerHunter.secondsRemaining = 15f;
      }else if(PlayerController.isPlaying){
        pc.GetComponent<PlayerControllerHunter>().EndGame();
      }
    }
  }

}
