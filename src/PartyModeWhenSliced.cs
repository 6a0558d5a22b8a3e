/*
 * On slice, spawns the powerup prefab named PartyMode at (0, 20, 0), unless an object with that
 * name already exists.
 */
using UnityEngine;

public class PartyModeWhenSliced : AbstractSliceHandler {

  public GameObject powerup;

  public override void handleSlice(GameObject[] results) {
    if (GameObject.Find("PartyMode") == null) {
      GameObject partyMode = Instantiate(powerup, new Vector3(0, 20,0), Quaternion.Euler(new Vector3(0,0,0)));
      partyMode.name = "PartyMode";
    }
  }
}
