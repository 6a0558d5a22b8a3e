/*
 * Runs a timed round on the shared PlayerController state. StartGame swaps the halo special out of
 * PowerupLauncher's emoji list and the clock special into it, starts TimerTick once a second from
 * 61, enables both launchers and resets game speed. TimerTick beeps near the end and calls EndGame
 * at zero. EndGame stops launching, shows the retry or store UI, saves the best score, reports to
 * the leaderboards and clears every tagged emoji and powerup.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SocialPlatforms;
using System;
using Soomla.Store;

public class PlayerControllerTimeAttack : MonoBehaviour
{

    static String EmojiSlicedLeaderboard;
    static String EmojiSlicedLifetimeLeaderboard;
    public bool preview;

    public static float secondsRemaining = 61;

    void Start()
    {
        EmojiSlicedLeaderboard = "YOUR_TIMEATTACK_LEADERBOARD_ID";
        EmojiSlicedLifetimeLeaderboard = "YOUR_LIFETIME_LEADERBOARD_ID";

        PlayerController.totalScore = 0;
        // GetInt gives 0 when no best has been stored yet.
        PlayerController.bestScore = PlayerPrefs.GetInt("best_timeattack");
        PlayerController.preview = preview;
        UserInterface.UpdateBestScore();
        StartGame();

        if (preview)
        {
            // A preview ends by this timed call, well before the timer counting from 61 would end
            // it.
            Invoke("EndGame", 20);
        }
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
        // Runs after EndGame on the last tick too, so the display reaches 0.
        UserInterface.UpdateTimer();
    }

    public void StartGame()
    {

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
        // Preview rounds take the clock special back out, so it is not in the list during the
        // preview.
        if (preview)
        {
            PowerupLauncher.emojis.Remove(SpecialClock);
        }

        // The first tick comes after this method returns and sees the 61 set below. Firing at
        // once, it shows 60, and the 61st tick, about 60 seconds in, reaches 0.
        InvokeRepeating("TimerTick", 0, 1);
        PlayerController.isPlaying = true;
        secondsRemaining = 61;
        UserInterface.Initialize();
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().enabled = true;
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().enabled = true;
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().AllocateNextSpecial();
        GameObject.Find("Player").GetComponent<PlayerController>().ResetGameSpeed();
    }

    void EndGame()
    {

        PowerupLauncher.timeattackMode = false;

        // Restores normal time even if a slow-motion power-up is still active.
        Time.timeScale = 1;
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().enabled = false;
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().enabled = false;
        GameObject.Find("Gong").GetComponent<AudioSource>().Play();

        PlayerController.isPlaying = false;

        // Preview rounds skip round counting, saving and reports, and open the store.
        if (!preview)
        {
            PlayerController.lastMode = "timeattack";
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

        // Removes only this component; the GameObject and the static state remain.
        Destroy(this);
    }

    void UpdateBestScore()
    {
        // Compares with the best loaded in Start; bestScore itself is not updated.
        if (PlayerController.totalScore > PlayerController.bestScore)
        {
            PlayerPrefs.SetInt("best_timeattack", PlayerController.totalScore);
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
