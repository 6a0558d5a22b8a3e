using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD on GameUI: score, best score, the Timer text (time left, or lives in Arcade), the running combo and, in Arcade
/// only, the next special.
/// </summary>
public class UserInterface : MonoBehaviour
{
    public static Text timerText;
    static Text scoreText;
    static Text bestScoreText;
    static Text comboText;
    static UserInterface instance;

    GameObject nextSpecial;
    GameObject nextSpecialTimer;

    void Awake()
    {
        instance = this;
        scoreText = transform.Find("Score").GetComponent<Text>();
        bestScoreText = transform.Find("BestScore").GetComponent<Text>();
        timerText = transform.Find("Timer").GetComponent<Text>();
        comboText = transform.Find("Combo").GetComponent<Text>();
        nextSpecial = transform.Find("NextSpecial").gameObject;
        nextSpecialTimer = transform.Find("NextSpecialTimer").gameObject;
    }

    public static void UpdateScore()
    {
        scoreText.text = PlayerController.totalScore.ToString();
    }

    public static void UpdateBestScore()
    {
        bestScoreText.text = PlayerController.bestScore.ToString();
    }

    /// <summary>
    /// Whole seconds left on the Hunter or Time Attack controller that the Player carries.
    /// </summary>
    public static void UpdateTimer()
    {
        GameObject player = GameObject.Find("Player");
        if (player.GetComponent<PlayerControllerHunter>())
        {
            timerText.text = ((int)PlayerControllerHunter.secondsRemaining).ToString();
        }
        else if (player.GetComponent<PlayerControllerTimeAttack>())
        {
            timerText.text = ((int)PlayerControllerTimeAttack.secondsRemaining).ToString();
        }
    }

    /// <summary>
    /// Whole lives left in Arcade, in the Timer text, which the life bonus flies to.
    /// </summary>
    public static void UpdateLives()
    {
        timerText.text = System.Math.Max(0, System.Math.Floor(PlayerControllerArcade.livesRemaining)).ToString();
    }

    /// <summary>
    /// Shows the running combo; it clears a second after the last kill, by when the combo has been banked.
    /// </summary>
    public static void ShowCombo(int combo)
    {
        comboText.text = combo.ToString();
        instance.CancelInvoke("HideCombo");
        instance.Invoke("HideCombo", 1);
    }

    void HideCombo()
    {
        comboText.text = "";
    }

    /// <summary>
    /// The round's starting figures: score, no combo, and the time or lives left.
    /// </summary>
    public static void Initialize()
    {
        UpdateScore();
        comboText.text = "";
        if (GameObject.Find("Player").GetComponent<PlayerControllerArcade>())
        {
            UpdateLives();
        }
        else
        {
            UpdateTimer();
        }
    }

    public void InitialiseArcadeUI()
    {
        nextSpecial.SetActive(true);
        nextSpecialTimer.SetActive(true);
    }

    public void InitialiseTimeUI()
    {
        nextSpecial.SetActive(false);
        nextSpecialTimer.SetActive(false);
    }
}
