/*
 * Handles each slice of the peach. It bumps the shared counter, reuses or creates the "PeachUI"
 * popup under GameUI at the sword position and shows the count there. It spawns the power-up
 * prefab if no object named "PeachMode" exists, adds one point and plays the splat sound if
 * present.
 */
using UnityEngine;
using UnityEngine.UI;

public class PeachModeWhenSliced : AbstractSliceHandler
{

    public GameObject powerup;

    public override void handleSlice(GameObject[] results)
    {

        // Counts slices made during this power-up. The count is reset when it stops.
        PeachModePowerup.PeachModeScore++;

        GameObject go;

        if (!GameObject.Find("PeachUI"))
        {
            go = Instantiate(Resources.Load("PeachModeScore"), ComboHandler.GetSwordPosition(), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            go.name = "PeachUI";
            go.transform.parent = GameObject.Find("GameUI").transform;

        } else
        {
            go = GameObject.Find("PeachUI");
        }

        go.transform.position = ComboHandler.GetSwordPosition();

        GameObject.Find("PeachModeScoreText").GetComponent<Text>().text = "+" + PeachModePowerup.PeachModeScore.ToString();

        // Slices while a power-up is alive only raise the counter. Its OnDestroy resets the
        // counter to 0, so the next slice shows +1.
        if (!GameObject.Find("PeachMode")) {
            GameObject myPeach = Instantiate(powerup, new Vector3(0, 20, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
            myPeach.name = "PeachMode";
        }

        PlayerController.AddScore(1);

        if (GameObject.Find("AudioSplat"))
        {
            GameObject.Find("AudioSplat").GetComponent<AudioSource>().Play();
        }
    }
}
