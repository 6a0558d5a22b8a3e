using UnityEngine;

public class JungleModeWhenSliced : AbstractSliceHandler {

  public GameObject powerup;

  public override void handleSlice(GameObject[] results) {
    // Only one jungle at a time; ScoreWhenSliced doubles slices while an object of this name exists.
    if (GameObject.Find("JungleMode") == null) {
      GameObject jungleMode = Instantiate(powerup, new Vector3(0, 20,0), Quaternion.Euler(new Vector3(0,0,0)));
      jungleMode.name = "JungleMode";
    }
  }
}
