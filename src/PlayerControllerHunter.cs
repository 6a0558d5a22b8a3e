/*
 * Runs a hunter round. A row of three target emojis sits above the play area: the current one is
 * full size and opaque, and the next two are smaller and half transparent, while a clock counts
 * down from 15. StartGame swaps the halo special out of PowerupLauncher's list and the clock
 * special into it, builds the row with RandomiseEmoji and enables only the emoji launcher.
 * MoveItMoveIt advances the row by one and draws a new last target. EndGame stops launching, saves
 * the best score, reports scores, clears tagged emojis and powerups and removes this component.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SocialPlatforms;
using System;
using Soomla.Store;

public class PlayerControllerHunter : MonoBehaviour
{

    static String EmojiSlicedLeaderboard;
    static String EmojiSlicedLifetimeLeaderboard;
    public bool preview;

    /// <summary>
    /// Slot 0 sits at x = 2, slot 1 at x = 0 and slot 2 at x = -2, each at height 17.5.
    /// </summary>
    public static GameObject[] hunted = new GameObject[3];
    public static float secondsRemaining = 15;

    GameObject HunterGlow;

    void Start()
    {
        EmojiSlicedLeaderboard = "YOUR_HUNTER_LEADERBOARD_ID";
        EmojiSlicedLifetimeLeaderboard = "YOUR_LIFETIME_LEADERBOARD_ID";

        PlayerController.totalScore = 0;
        PlayerController.bestScore = PlayerPrefs.GetInt("best_hunter");
        PlayerController.preview = preview;
        UserInterface.UpdateBestScore();
        StartGame();

        if (preview)
        {
            Invoke("EndGame", 20);
        }

        // Placed at slot 0's position, so it sits on the current target.
        HunterGlow = Instantiate(Resources.Load("HunterGlow") as GameObject);
        HunterGlow.transform.position = new Vector3(2, 17.5f, 0);

    }

    void TimerTick()
    {
        secondsRemaining--;
        // Beeps for 5 down to 1; at 0 the round ends instead.
        if (secondsRemaining <= 5 && secondsRemaining != 0)
        {
            UserInterface.timerText.gameObject.GetComponent<AudioSource>().Play();
        }
        if (secondsRemaining <= 0)
        {
            EndGame();
        }
        // Still runs after EndGame on the last tick, so the display reaches 0.
        UserInterface.UpdateTimer();
    }

    public void StartGame()
    {

        PowerupLauncher.hunterMode = true;

        GameObject.Find("GameUI").GetComponent<UserInterface>().InitialiseTimeUI();

        // SingleOrDefault throws on two matches, so each special may be in the list at most once.
        GameObject SpecialHalo = PowerupLauncher.emojis.Where(obj => obj.name == "smiley_halo_special").SingleOrDefault();
        if (SpecialHalo != null)
        {
            PowerupLauncher.emojis.Remove(SpecialHalo);
        }

        GameObject SpecialClock = PowerupLauncher.emojis.Where(obj => obj.name == "alarm_clock_special").SingleOrDefault();
        if (SpecialClock == null)
        {
            SpecialClock = Resources.Load("emoji_pack_category/emoji_pack_default/alarm_clock_special") as GameObject;
            PowerupLauncher.emojis.Add(SpecialClock);

        }

        // Targets come from the EmojiLauncher's list, not the PowerupLauncher list edited above.
        RandomiseEmoji();

        PlayerController.isPlaying = true;
        // The first call comes after this method returns, so it sees the 15 set next. Firing with
        // no delay, it drops the count to 14 at once, and the fifteenth tick, about 14 seconds in,
        // reaches 0.
        InvokeRepeating("TimerTick", 0, 1);
        secondsRemaining = 15;
        UserInterface.Initialize();
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().enabled = true;
        // The powerup launcher stays off and no special is allocated in this mode.
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().enabled = false;
        GameObject.Find("Player").GetComponent<PlayerController>().ResetGameSpeed();
    }

    public static void RandomiseEmoji()
    {

        EmojiLauncher emojiLauncher = GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>();

        for (int i = 0; i < 3; i++)
        {

            // The int overload excludes the upper bound, so r is a valid index. The list must not
            // be empty, because Range(0, 0) returns 0.
            int r = UnityEngine.Random.Range(0, emojiLauncher.emojis.Count);
            GameObject emoji = Instantiate(emojiLauncher.emojis[r], new Vector3(2 - (i * 2), 17.5f, 0), Quaternion.Euler(new Vector3(0, 45, 0)));
            // Drops the "(Clone)" suffix that Instantiate adds, giving the target its prefab's
            // name.
            emoji.name = emojiLauncher.emojis[r].name;

            // Slot i gets scale 0.4 - 0.1i, giving 0.4, 0.3 and 0.2.
            float scaleSize = 0.4f - 0.1f * i;
            emoji.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);

            hunted[i] = emoji;
            // Without a Rigidbody and with the Collider off, the display copy does not fall or
            // collide.
            Destroy(emoji.GetComponent<Rigidbody>());
            emoji.GetComponent<Collider>().enabled = false;

        }

        // Only the current target is turned to 90 degrees; the others keep 45.
        hunted[0].transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

        // Slots 1 and 2 are set to half transparency through the shader's _Transparency property;
        // slot 0 stays as loaded.
        Material m_Material = hunted[1].gameObject.GetComponent<Renderer>().material;
        m_Material.SetFloat("_Transparency", 0.5f);
        hunted[1].gameObject.GetComponent<Renderer>().material = new Material(m_Material);

        Material m_Material2 = hunted[2].gameObject.GetComponent<Renderer>().material;
        m_Material2.SetFloat("_Transparency", 0.5f);
        hunted[2].gameObject.GetComponent<Renderer>().material = new Material(m_Material2);

    }

    public static void MoveItMoveIt()
    {

        EmojiLauncher emojiLauncher = GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>();

        // Promotes slot 1 to the current target, with slot 0's position, scale, turn and full
        // opacity.
        hunted[0] = hunted[1];
        hunted[0].transform.position = new Vector3(2, 17.5f, 0);
        hunted[0].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        hunted[0].transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

        Material m_Material = hunted[0].gameObject.GetComponent<Renderer>().material;
        m_Material.SetFloat("_Transparency", 1f);
        hunted[0].gameObject.GetComponent<Renderer>().material = new Material(m_Material);

        // The old slot 2 moves to the middle at scale 0.3 and is set to half transparency again
        // below.
        hunted[1] = hunted[2];
        hunted[1].transform.position = new Vector3(0, 17.5f, 0);
        hunted[1].transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        // A new random target fills slot 2, with the same naming and display-only setup as in
        // RandomiseEmoji.
        int r = UnityEngine.Random.Range(0, emojiLauncher.emojis.Count);
        hunted[2] = Instantiate(emojiLauncher.emojis[r], new Vector3(- 2, 17.5f, 0), Quaternion.Euler(new Vector3(0, 45, 0)));
        hunted[2].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        hunted[2].name = emojiLauncher.emojis[r].name;

        Material m_Material2 = hunted[1].gameObject.GetComponent<Renderer>().material;
        m_Material2.SetFloat("_Transparency", 0.5f);
        hunted[1].gameObject.GetComponent<Renderer>().material = new Material(m_Material2);

        Material m_Material3 = hunted[2].gameObject.GetComponent<Renderer>().material;
        m_Material3.SetFloat("_Transparency", 0.5f);
        hunted[2].gameObject.GetComponent<Renderer>().material = new Material(m_Material3);
        Destroy(hunted[2].GetComponent<Rigidbody>());
        hunted[2].GetComponent<Collider>().enabled = false;


    }

    public void EndGame()
    {

        PowerupLauncher.hunterMode = false;

        Time.timeScale = 1;
        // The glow made in Start is removed here.
        Destroy(HunterGlow.gameObject);
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().enabled = false;
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().enabled = false;
        GameObject.Find("Gong").GetComponent<AudioSource>().Play();

        PlayerController.isPlaying = false;

        // Preview rounds skip saving and reports, and open the store.
        if (!preview)
        {
            PlayerController.lastMode = "hunter";
            PlayerController.PlayedRounds++;
            GameObject go = Instantiate((GameObject)Resources.Load("RetryUI"));
            go.name = "RetryUI";
            CancelInvoke("TimerTick");
            UpdateBestScore();
            SendScoreToLeaderboard();
            SendLifetimeKillsToLeaderboard();
        }
        else
        {
            CancelInvoke("TimerTick");
            Instantiate(Resources.Load("StoreUI") as GameObject);
        }

        GameObject[] powerups = GameObject.FindGameObjectsWithTag("Powerup");
        foreach (GameObject powerup in powerups)
        {
            Destroy(powerup);
        }

        GameObject[] emojis = GameObject.FindGameObjectsWithTag("Emoji");
        foreach (GameObject emoji in emojis)
        {
            Destroy(emoji);
        }

        // Destroying this component runs OnDestroy below, which removes the three targets.
        Destroy(this);
    }

    void UpdateBestScore()
    {
        if (PlayerController.totalScore > PlayerController.bestScore)
        {
            // Each mode keeps its own best score under a separate key.
            PlayerPrefs.SetInt("best_hunter", PlayerController.totalScore);
        }
    }

    void OnDestroy()
    {
        foreach (GameObject h in hunted)
        {
            Destroy(h);
        }
    }

    private void SendScoreToLeaderboard()
    {
        bool authenticated;
        authenticated = Social.localUser.authenticated;

        if (authenticated)
        {
            // The callback runs later and only logs the outcome.
            Social.ReportScore(PlayerController.totalScore, EmojiSlicedLeaderboard, (bool success) => {
                if (success)
                {
                    Debug.Log("==iOS GC report score ok: " + PlayerController.totalScore + "\n");
                }
                else
                {
                    Debug.Log("==iOS GC report score Failed: " + EmojiSlicedLeaderboard);
                }
            });
        }
        else
        {
            Debug.Log("==iOS GC can't report score, not authenticated\n");
        }
    }

    private void SendLifetimeKillsToLeaderboard()
    {
        bool authenticated;
        authenticated = Social.localUser.authenticated;
        // Sums the stored item balance with this round's score, for example 120 + 15 = 135.
        int enemyKillsLifetime = PlayerController.totalScore + StoreInventory.GetItemBalance("emoji_sliced_lifetime");
        // Credits the score to the currency at index 1 even when the report cannot be sent.
        StoreInventory.GiveItem(StoreInfo.Currencies[1].ItemId, PlayerController.totalScore);

        if (authenticated)
        {
            Social.ReportScore(enemyKillsLifetime, EmojiSlicedLifetimeLeaderboard, (bool success) => {
                if (success)
                {
                    Debug.Log("==iOS GC report score ok: " + enemyKillsLifetime + "\n");
                }
                else
                {
                    Debug.Log("==iOS GC report score Failed: " + EmojiSlicedLifetimeLeaderboard);
                }
            });
        }
        else
        {
            Debug.Log("==iOS GC can't report score, not authenticated\n");
        }
    }

}
