/*
 * Holds round state in statics and paces the game clock. ResetGameSpeed restarts at 0.9 and, after
 * 30 seconds, tweens gameSpeed towards 1.5 over 350. Every 2 seconds CheckGameSpeed applies
 * gameSpeed unless a slow-motion mode flag is set, or stops the tween and coroutine once play has
 * ended.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
using UnityEngine.iOS;

public class PlayerController : MonoBehaviour
{

    public static bool isPlaying;
    public static int totalScore;
    public static int bestScore;
    public static bool preview;
    public static int PlayedRounds = 0;

    public static bool PeachMode;
    public static bool FrostMode;
    public static bool FriendlyExplosionMode;
    public static bool PartyMode;
    public static bool JungleMode;
    public static string lastMode = "arcade";
    public static float gameSpeed = 1.0f;

    public static void AddScore(int value)
    {
        totalScore += value;
        UserInterface.UpdateScore();
    }

    public void ResetGameSpeed()
    {
        // Cancelling first keeps a tween from an earlier round from overwriting gameSpeed.
        LeanTween.cancel(gameObject);
        gameSpeed = 0.9f;
        Time.timeScale = gameSpeed;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        StartCoroutine("TweenGameSpeed");
        InvokeRepeating("CheckGameSpeed", 1, 2);
    }

    void CheckGameSpeed()
    {
        // Matches the physics step to whatever scale is in force, including power-up slowdowns.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        if (!isPlaying)
        {
            StopAllCoroutines();
            LeanTween.cancel(gameObject);
        } else {
            if (!PeachMode && !FrostMode && !FriendlyExplosionMode)
            {
                Time.timeScale = gameSpeed;
            }
        }
    }

    IEnumerator TweenGameSpeed()
    {
        yield return new WaitForSeconds(30);
        LeanTween.value(gameObject, updateTimeAmount, gameSpeed, 1.5f, 350);
    }

    void updateTimeAmount(float time)
    {
        gameSpeed = time;
    }

}
