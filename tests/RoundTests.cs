// The rounds, and Round: the moves that the round, slice, screen and rule tests share.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public abstract class Round : Play
{
    /// <summary>
    /// Steps one GameHost.Frame; every other helper in Round advances time through this call.
    /// </summary>
    protected static void Frame() { Engine.Step(GameHost.Frame); }
    protected static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }
    protected static Button Btn(string name) { return Find(name).GetComponent<Button>(); }

    /// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
    protected static void Until(Func<bool> done, float seconds = 60)
    {
        // Gives up after seconds * 60 frames. done is checked once more so a timeout fails the
        // test, and a condition already true runs no frame at all.
        for (int i = 0; i < seconds * 60 && !done(); i++) Frame();
        Assert.True(done());
    }

    /// <summary>
    /// Waits up to 60 s for the retry screen, then steps one more frame before the caller reads its
    /// texts.
    /// </summary>
    protected static void EndRound() { Until(() => Find("RetryUI")); Frame(); }

    /// <summary>A regular emoji in view, not too fast, that a short stroke across it meets alone.</summary>
    protected static GameObject Target(string name = null)
    {
        GameObject found = null;
        // found is assigned inside the lambda so that the matching object itself is returned. A
        // null name accepts any emoji, and the search fails after 14 s.
        Until(() => (found = Emoji().FirstOrDefault(e => Alone(e) && (name ?? e.name) == e.name)) != null, 14);
        return found;
    }

    static bool Alone(GameObject e)
    {
        Vector3 p = e.transform.position;
        // A target must be sliceable, not a special, between y 8.5 and 18, and moving vertically
        // slower than 10. No other sliceable emoji may lie within 2.2 in x and 2.5 in y. For
        // example, a neighbour at dx 2 and dy 3 does not block, because dy exceeds 2.5.
        return Sliceable(e) && !e.name.Contains("special") && p.y > 8.5f && p.y < 18 && Math.Abs(e.GetComponent<Rigidbody>().velocity.y) < 10
            && Emoji().All(o => o == e || !Sliceable(o) || Math.Abs(o.transform.position.x - p.x) > 2.2f || Math.Abs(o.transform.position.y - p.y) > 2.5f);
    }

    /// <summary>
    /// Sliceable means the object has a slice handler and its collider is enabled, so a disabled
    /// collider takes an emoji out of both checks.
    /// </summary>
    static bool Sliceable(GameObject e) { return e.GetComponent<AbstractSliceHandler>() && e.GetComponent<Collider>().enabled; }

    /// <summary>Holds the pointer along world points, some frames a leg; Release lets go.</summary>
    protected static void Drag(int frames, params Vector3[] path)
    {
        // The pointer is pressed at the first point and held for one frame. Each later leg is
        // split into that many equal steps ending on its point; for example, 8 frames from (-5,12)
        // to (0,12) move 0.625 units a frame.
        Engine.SetPointer(Camera.main.WorldToScreenPoint(path[0]), true);
        Frame();
        for (int leg = 1; leg < path.Length; leg++)
            for (int i = 1; i <= frames; i++)
            {
                Engine.SetPointer(Camera.main.WorldToScreenPoint(Vector3.Lerp(path[leg - 1], path[leg], i / (float)frames)), true);
                Frame();
            }
    }

    /// <summary>
    /// Lets go at the last pointer position and steps a frame so the release is processed.
    /// </summary>
    protected static void Release() { Engine.SetPointer(Input.mousePosition, false); Frame(); }

    /// <summary>A default-pack emoji (or the bomb) at rest.</summary>
    protected static GameObject Place(string name, float x, float y)
    {
        // Only "bomb" is loaded from the Resources root; every other name comes from the default
        // pack. The name is then reset to drop Unity's "(Clone)" suffix, so tests can match it
        // against names such as those in the hunter queue.
        GameObject e = Object.Instantiate(Resources.Load(name == "bomb" ? name : "emoji_pack_category/emoji_pack_default/" + name) as GameObject, V(x, y), Quaternion.identity);
        e.name = name;
        return e;
    }
}

public class RoundTests : Round
{
    [Fact]
    public void TimeAttackCountsDownAMinuteAndScoresTheRound()
    {
        Tap("TimeAttackMode");
        float start = Time.time;
        // One frame is stepped before reading Timer so that the HUD shows the starting 60.
        Frame();
        Assert.Equal("60", Text("Timer"));
        // Time attack has no NextSpecial, while arcade does.
        Assert.Null(Find("NextSpecial"));
        SwipeAcross(Target());
        int score = int.Parse(Text("Score"));
        Assert.True(score > 0);
        AudioSource tick = Find("Timer").GetComponent<AudioSource>();
        // The tick sound must stay silent at 6 and be playing by the time Timer reads 5.
        Until(() => Text("Timer") == "6", 80);
        Assert.False(tick.isPlaying);
        Until(() => Text("Timer") == "5", 2);
        Assert.True(tick.isPlaying);
        EndRound();
        // The whole round takes 60 s of scaled time, give or take half a second.
        Assert.InRange(Time.time - start, 59.5f, 60.5f);
        Assert.Equal("0", Text("Timer"));
        Assert.Equal(score.ToString(), Text("FinalScore"));
        // On a fresh boot the best score, both leaderboard reports and the lifetime sliced balance
        // all equal this one round's score.
        Assert.Equal(score, PlayerPrefs.GetInt("best_timeattack"));
        Assert.Equal(score, Social.bestScores["YOUR_TIMEATTACK_LEADERBOARD_ID"]);
        Assert.Equal(score, Social.bestScores["YOUR_LIFETIME_LEADERBOARD_ID"]);
        Assert.Equal(score, Soomla.Store.StoreInventory.GetItemBalance("emoji_sliced_lifetime"));
    }

    [Fact]
    public void ArcadeShowsFourLivesLessOnePerEmojiLetFall()
    {
        Tap("ArcadeMode");
        Assert.Equal("4", Text("Timer"));
        Assert.NotNull(Find("NextSpecial").GetComponent<Image>().sprite);
        HashSet<GameObject> fell = new HashSet<GameObject>();
        List<int> lives = new List<int>();
        string shown = "4";
        Until(() =>
        {
            if (Find("RetryUI")) return true;
            // An emoji with the miss handler that drops below y 7 counts as fallen; the set keeps
            // each one only once.
            fell.UnionWith(Emoji().Where(e => e.GetComponent<ArcadeLoseLifeOnMiss>() && e.transform.position.y < 7));
            lives.Add(4 - fell.Count);
            // livesRemaining must equal 4 minus the fallen count on every frame.
            Assert.Equal(lives.Last(), PlayerControllerArcade.livesRemaining);
            // The Timer polls the lives every 0.1 s: what it shows was true a few frames ago.
            if (Text("Timer") != shown) Assert.Contains(int.Parse(shown = Text("Timer")), lives.Skip(lives.Count - 8));
            return false;
        });
        Assert.Equal("0", Text("Timer"));
    }

    [Fact]
    public void HunterScoresTheFirstTargetThenEndsWhenTheTimerRunsOut()
    {
        Tap("HunterMode");
        GameObject[] queue = PlayerControllerHunter.hunted.ToArray();
        // The queue of three sits at x 2, 0 and -2, all at y 17.5.
        Assert.Equal(new[] { 2f, 0f, -2f }, queue.Select(h => h.transform.position.x));
        Assert.All(queue, h => Assert.Equal(17.5f, h.transform.position.y));
        Assert.Equal("15", Text("Timer"));
        SwipeAcross(Target(queue[0].name));
        Assert.Equal("1", Text("Score"));
        // Slicing the head shifts the queue, so the former second entry becomes first.
        Assert.Same(queue[1], PlayerControllerHunter.hunted[0]);
        // The hunter round starts at 15 s, and less than a second may have passed by this point.
        Assert.True(PlayerControllerHunter.secondsRemaining >= 14);
        EndRound();
        Assert.Equal("0", Text("Timer"));
    }
}
