/*
 * Spawns "special" emoji prefabs from the shared static emojis list at the launcher's position. On
 * enable, it works out the game mode from which player controller is on "Player", picks the next
 * special, and one second later starts a self-repeating launch coroutine in every mode except
 * Arcade. In Arcade, Update instead fills a 15-second timer bar and fires a launch only while
 * livesRemaining stays at 9 or more. Each launch places the chosen prefab, gives it velocity and
 * spin, plays the launcher's sound and picks the next special. The static mode flags are shared
 * with other classes and are reset on every enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerupLauncher : MonoBehaviour
{
    // List of game objects
    public static List<GameObject> emojis = new List<GameObject>();

    // Time to launch this after scene loads
    public float TimeToLaunch = 0.5f;
    public float CooldownTimeToLaunch = 0.5f;

    //Time Attack Powerup Launcher
    private int nextSpecialIdx = 0; //The ability that will be launched next in Time Attack Mode
    /// <summary>
    /// True while ArcadeModeLaunchTimer is pending, so Update does not start a second timer on each
    /// frame.
    /// </summary>
    private bool counting = false;

    public static bool arcadeMode = false;
    public static bool timeattackMode = false;
    public static bool hunterMode = false;

    // Image of the next special on the screen
    private UnityEngine.UI.Image nextSpecialImg;
    private UnityEngine.UI.Image nextSpecialTimerImg;

    private void OnEnable()
    {
        CooldownTimeToLaunch = 0.5f;
        counting = false;

        // Cleared first so that a mode from an earlier enable does not linger; at most one flag is
        // then set, by the first controller found in this order.
        arcadeMode = false;
        timeattackMode = false;
        hunterMode = false;

        if (GameObject.Find("Player").GetComponent<PlayerControllerArcade>())
        {
            arcadeMode = true;
        }
        else if (GameObject.Find("Player").GetComponent<PlayerControllerTimeAttack>())
        {
            timeattackMode = true;
        }
        else if (GameObject.Find("Player").GetComponent<PlayerControllerHunter>())
        {
            hunterMode = true;
        }

        AllocateNextSpecial();

        Invoke("StartPowerupLauncher", 1f);      
    }

    void StartPowerupLauncher()
    {
        if (!arcadeMode)
        {
            StartCoroutine("LaunchEmoji");
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    void Update()
    {
        if((arcadeMode) && (this.enabled)){
            UnityEngine.UI.Image fillBar = GameObject.Find("NextSpecialTimer").GetComponent<UnityEngine.UI.Image>(); 

            // With a 15 s cooldown the bar grows by deltaTime/15 per frame, so it reaches 0.5
            // after 7.5 s and about 1 when the timer fires.
            CooldownTimeToLaunch = 15;
            if (PlayerControllerArcade.livesRemaining >= 9)
            {
                if (!counting)
                {
                    StartCoroutine("ArcadeModeLaunchTimer");
                }
                fillBar.fillAmount = fillBar.fillAmount + (Time.deltaTime/CooldownTimeToLaunch);
            }
            else
            {
                // Dropping below 9 lives cancels the pending launch and empties the bar; once
                // lives reach 9 again, the timer starts over from zero.
                StopCoroutine("ArcadeModeLaunchTimer");
                fillBar.fillAmount = 0;
                counting = false;
            }
        }

    }


    IEnumerator ArcadeModeLaunchTimer(){
        counting = true;
        yield return new WaitForSeconds(CooldownTimeToLaunch);
        // LaunchSpecial ends with AllocateNextSpecial, which resets the bar fill to 0 when the new
        // pick has an icon.
        LaunchSpecial();
        counting = false;
    }




    // Launch sequence
    IEnumerator LaunchEmoji()
    {
        // Preview mode uses a fixed 5 s gap; otherwise the gap is a random float between 5 and 25
        // s.
        if(PlayerController.preview){
            TimeToLaunch = 5f;
        }else{
            TimeToLaunch = Random.Range(5f, 25f);
        }

        yield return new WaitForSeconds(TimeToLaunch);

        //Added this if, to prevent it from infinitely calling while it is not on
        if(this.isActiveAndEnabled){
            LaunchSpecial();

            StartCoroutine("LaunchEmoji");
        }
    }




    public void AllocateNextSpecial()
    {
        // The integer overload of Random.Range excludes the upper bound, so the pick is a valid
        // index into a non-empty list.
        nextSpecialIdx = Random.Range(0, emojis.Count);

        //Increase the odds of clocks in TimeAttack
        if(timeattackMode && Random.value > 0.7f){
            string nextIncoming = "alarm_clock_special";
            for(int i = 0; i < emojis.Count; i++){
                GameObject emoji = emojis[i];
                // A component's name is the name of its GameObject, so this compares against the
                // prefab's name.
                if(emoji.GetComponent<Emoji>().name == nextIncoming){
                    Debug.Log("Forcing special to: "+nextIncoming);
                    nextSpecialIdx = i;
                    break;
                }
            }
        }

        // Set image on UI
        if(arcadeMode){
            // The prefab is instantiated only to read its Emoji icon for the next-special images,
            // and it is destroyed at once.
            GameObject nextSpecial = GameObject.Instantiate(emojis[nextSpecialIdx], this.transform.position, this.transform.rotation);
            nextSpecial.name = emojis[nextSpecialIdx].name;
            Emoji emoji = nextSpecial.GetComponent<Emoji>();
            if (emoji.icon2D)
            {
                // Image change
                GameObject.Find("NextSpecial").GetComponent<UnityEngine.UI.Image>().sprite = emoji.icon2D;
                GameObject.Find("NextSpecialTimer").GetComponent<UnityEngine.UI.Image>().sprite = emoji.icon2D;
                GameObject.Find("NextSpecialTimer").GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
            }
            else
            {
                Debug.Log("** Missing Special 2D Icon! Check it is added to the prefab!");
            }
            Destroy(nextSpecial);
        }
    }

    void LaunchSpecial(){
        // The instance takes the launcher's position as it stands now; the moves below set the
        // position used for later spawns.
        GameObject special = GameObject.Instantiate(emojis[nextSpecialIdx], this.transform.position, this.transform.rotation);
        special.name = emojis[nextSpecialIdx].name;

        Emoji emoji = special.GetComponent<Emoji>();
        emoji.rb = special.GetComponent<Rigidbody>();

        if(emoji.name == "peach_special"){
            this.gameObject.transform.position = new Vector3(-10, 11.5f, 0);
            // The peach is thrown at (11.2, 11.2, 0), slightly slower than the (12, 12, 0) given
            // to every other special.
            emoji.initialVelocity = new Vector3(4f, 4f, 0f) * 2.8f;
        }else{
            this.gameObject.transform.position = new Vector3(-10, 12, 0);
            emoji.initialVelocity = new Vector3(4f, 4f, 0f) * 3f;
        }

        emoji.rb.velocity = emoji.initialVelocity;
        // Mathf.Pow(-1, n) with n from 0 to 9 yields +1 or -1, so each spin axis gets a random
        // direction and a magnitude between 0.125 and 0.25.
        emoji.rb.angularVelocity = new Vector3(
            0.0f,
            Mathf.Pow(-1, Random.Range(0, 10)) * Random.Range(0.125f, 0.25f),
            Mathf.Pow(-1, Random.Range(0, 10)) * Random.Range(0.125f, 0.25f));
        // Adds a yaw of 90 degrees plus or minus up to 30 degrees to the spawned rotation.
        emoji.rb.transform.rotation = emoji.rb.transform.rotation * Quaternion.Euler(0f, 90 + Random.Range(-30f, 30f), 0f);

        // Play sound
        this.gameObject.GetComponent<AudioSource>().Play();

        AllocateNextSpecial();
    }
}
