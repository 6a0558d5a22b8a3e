/*
 * Runs an arcade round on the shared PlayerController state. StartGame swaps the clock special out
 * of PowerupLauncher's emoji list and the halo special into it, sets four lives, enables both
 * launchers and resets game speed. LivesRemain polls every 0.1 seconds and calls EndGame once
 * lives are gone. EndGame stops launching, shows the retry or store UI, saves the best score,
 * reports to the leaderboards, clears every tagged emoji and powerup and removes this component.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SocialPlatforms;
using System;
using Soomla.Store;

public class PlayerControllerArcade : MonoBehaviour
{

    public static double livesRemaining = 3;

    static String EmojiSlicedLeaderboard;
    static String EmojiSlicedLifetimeLeaderboard;
    public bool preview;

    void Start()
    {
        EmojiSlicedLeaderboard = "YOUR_ARCADE_LEADERBOARD_ID";
        EmojiSlicedLifetimeLeaderboard = "YOUR_LIFETIME_LEADERBOARD_ID";

        PlayerController.totalScore = 0;
        // GetInt gives 0 for a missing key, so a first round's best is 0.
        PlayerController.bestScore = PlayerPrefs.GetInt("best_arcade");
        PlayerController.preview = preview;
        UserInterface.UpdateBestScore();
        StartGame();

        if (preview)
        {
            Invoke("EndGame", 20);
        }
    }

    public void StartGame()
    {

        GameObject.Find("GameUI").GetComponent<UserInterface>().InitialiseArcadeUI();

        // SingleOrDefault throws on two matches, so each special may appear at most once. Adding
        // the halo only when it is absent keeps that rule.
        GameObject SpecialClock = PowerupLauncher.emojis.Where(obj => obj.name == "alarm_clock_special").SingleOrDefault();
        if (SpecialClock != null)
        {
            PowerupLauncher.emojis.Remove(SpecialClock);
        }

        GameObject SpecialHalo = PowerupLauncher.emojis.Where(obj => obj.name == "smiley_halo_special").SingleOrDefault();
        if (SpecialHalo == null)
        {
            SpecialHalo = Resources.Load("emoji_pack_category/emoji_pack_default/smiley_halo_special") as GameObject;
            PowerupLauncher.emojis.Add(SpecialHalo);
        }

        livesRemaining = 4;
        InvokeRepeating("LivesRemain", 0, 0.1f);
        PlayerController.isPlaying = true;
        UserInterface.Initialize();
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().enabled = true;
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().enabled = true;
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().AllocateNextSpecial();
        GameObject.Find("Player").GetComponent<PlayerController>().ResetGameSpeed();
    }

    void LivesRemain()
    {
        UserInterface.UpdateLives();

        // Using <= also ends the round if lives skip past zero, for example from 1 to -1.
        if (livesRemaining <= 0)
        {
            EndGame();
        } 
    }

    void EndGame()
    {

        PowerupLauncher.arcadeMode = false;

        // Restores normal time even if a slow-motion power-up is still active.
        Time.timeScale = 1;
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().enabled = false;
        GameObject.Find("PowerupLauncher").GetComponent<PowerupLauncher>().enabled = false;
        GameObject.Find("Gong").GetComponent<AudioSource>().Play();

        PlayerController.isPlaying = false;

        // Preview rounds skip round counting, score saving and leaderboard reports, and open the
        // store instead.
        if (!preview)
        {
            PlayerController.lastMode = "arcade";
            PlayerController.PlayedRounds++;
            GameObject go = Instantiate((GameObject)Resources.Load("RetryUI"));
            go.name = "RetryUI";
            // Stops the lives poll so EndGame is not entered again on later ticks.
            CancelInvoke("LivesRemain");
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
        // Compares with the best loaded in Start; bestScore itself is not updated here.
        if (PlayerController.totalScore > PlayerController.bestScore)
        {
            PlayerPrefs.SetInt("best_arcade", PlayerController.totalScore);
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
        // Reports the stored item balance plus this round's score, for example 120 + 15 = 135.
        int enemyKillsLifetime = PlayerController.totalScore + StoreInventory.GetItemBalance("emoji_sliced_lifetime");
        // Credits the round's score to the currency at index 1 whether or not the report can be
        // sent.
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
