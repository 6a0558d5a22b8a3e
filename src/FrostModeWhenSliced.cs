/*
 * On slice, spawns the powerup prefab named FrostMode at (0, 20, 0), unless an object with that
 * name already exists.
 */
using UnityEngine;

public class FrostModeWhenSliced : AbstractSliceHandler {

  public GameObject powerup;

  public override void handleSlice(GameObject[] results) {
    if (GameObject.Find("FrostMode") == null) {
      GameObject frostMode = Instantiate(powerup, new Vector3(0, 20,0), Quaternion.Euler(new Vector3(0,0,0)));
      frostMode.name = "FrostMode";
    }
  }
}
