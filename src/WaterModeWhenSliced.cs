using UnityEngine;

public class WaterModeWhenSliced : AbstractSliceHandler {

  public GameObject powerup;

  public override void handleSlice(GameObject[] results) {
    // Only one flood at a time; the check goes by the object name set below.
    if (GameObject.Find("WaterMode") == null) {
      GameObject waterMode = Instantiate(powerup, new Vector3(0, 20,0), Quaternion.Euler(new Vector3(0,0,0)));
      waterMode.name = "WaterMode";
    }
  }
}
