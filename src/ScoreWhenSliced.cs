/*
 * On a slice during play, adds to the combo: double value plus a jungle attack effect while a
 * JungleMode object exists, and nothing in Hunter mode; Arcade also regains a quarter life.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ScoreWhenSliced : AbstractSliceHandler
{
    public int scoreValue = 1;
    private GameObject pc;

    private void Start(){
        pc = GameObject.Find("Player");
        
    }

    // Triggers the slice result
    public override void handleSlice(GameObject[] results)
    {
        if (!PlayerController.isPlaying){    // ignore when paused
            return;
        }

        if(!pc.GetComponent<PlayerControllerHunter>()){
            // only in Jungle Mode
            if (GameObject.Find("JungleMode")){
                ComboHandler.AddToCombo(scoreValue*2);
                Instantiate(Resources.Load("JungleModeAttack") as GameObject, transform.position, transform.rotation);
            }
            else{
                ComboHandler.AddToCombo(scoreValue); 
            }
        }

        // The check comes before the add, so 8.9 lives become 9.15.
        if (pc.GetComponent<PlayerControllerArcade>() && PlayerControllerArcade.livesRemaining < 9)
        {
            PlayerControllerArcade.livesRemaining += 0.25f;
        }
    }
}
