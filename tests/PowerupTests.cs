/*
 * Tests of the special emojis and the time scale. Each test starts from a fresh boot through Play,
 * taps into a mode or a pack preview, brings a special in, and checks what it changes: launch
 * timing, the timer, lives, gravity, camera effects or scoring. PowerPlay supplies the shared
 * moves. SliceNew instantiates a special from Resources and strokes across it. Specials steps the
 * game frame by frame and records each newly appearing special. FliesToTimer follows a bonus label
 * to the Timer. Tests read static game state directly, such as PlayerController.totalScore and
 * PowerupLauncher.emojis, so they depend on Play restoring those statics before each boot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Ways to bring specials in as the game would meet them.</summary>
public abstract class PowerPlay : Play
{
    /// <summary>Places a copy of a prefab from Resources at a quiet spot on screen and swipes across it.</summary>
    protected static void SliceNew(string path, float x = -9, float y = 18)
    {
        // A path containing a slash is treated as a pack folder and looked up under
        // emoji_pack_category; a bare name such as "bomb" is loaded from the Resources root.
        // Callers pass other coordinates to keep copies apart, for example y 15 for the second
        // peach.
        UnityEngine.Object prefab = Resources.Load(path.Contains('/') ? "emoji_pack_category/" + path : path);
        SwipeAcross((GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity));
    }

    /// <summary>Runs the game for the given seconds; the specials launched meanwhile, with the scaled time of each.</summary>
    protected static List<(string name, float at)> Specials(float seconds)
    {
        // Emoji already in the scene are added to seen first, so only those that appear during the
        // run are reported.
        HashSet<GameObject> seen = new HashSet<GameObject>(Emoji());
        List<(string, float)> launched = new List<(string, float)>();
        // The loop takes 60 steps per requested second, so 17 seconds becomes 1020 steps.
        for (int f = 0; f < seconds * 60; f++)
        {
            Engine.Step(GameHost.Frame);
            // seen.Add returns false for an object it already holds, so Where passes each new
            // emoji exactly once. Time.time is scaled game time, so the recorded gaps follow
            // Time.timeScale.
            foreach (GameObject e in Emoji().Where(seen.Add)) if (e.name.EndsWith("special")) launched.Add((e.name, Time.time));
        }
        return launched;
    }

    /// <summary>The bonus label flies to the Timer over a second and is gone.</summary>
    protected static void FliesToTimer(string label)
    {
        // far is taken before any waiting. After 0.8 s the label must be more than 1 unit from the
        // Timer but within half of far, meaning it has moved toward the Timer but not arrived. For
        // example, starting 40 units away, it must then be between 1 and 20 units away.
        Transform bonus = Find(label).transform, timer = Find("Timer").transform;
        float far = Vector3.Distance(bonus.position, timer.position);
        Wait(0.8f);
        Assert.InRange(Vector3.Distance(bonus.position, timer.position), 1, far / 2);
        Wait(0.5f);
        // After 1.3 s in total the label must be destroyed, so GameObject.Find returns null.
        Assert.Null(Find(label));
    }
}

public class PowerupTests : PowerPlay
{
    [Fact]
    public void TimeAttackLaunchesASpecialEveryFiveToTwentyFiveSeconds()
    {
        Tap("TimeAttackMode");
        List<float> at = Specials(66).Select(s => s.at).ToList();
        Assert.True(at.Count >= 2);
        // Zip pairs each launch time from the second onward with the one before it, giving
        // consecutive gaps. For example, launches at 3, 11 and 30 give gaps of 8 and 19, both
        // inside 5 to 25.1.
        Assert.All(at.Skip(1).Zip(at, (b, a) => b - a), gap => Assert.InRange(gap, 5, 25.1f));
    }

    [Theory]
    [InlineData("PreviewWeatherPack", "snowflake_special")]
    [InlineData("PreviewAnimalPack", "lion_special")]
    [InlineData("PreviewFruitPack", "peach_special")]
    [InlineData("PreviewUnderwaterPack", "seashell_special")]
    public void APackPreviewLaunchesItsSpecialEveryFiveSeconds(string preview, string special)
    {
        Tap("EmojiPacks");
        Tap(preview);
        // Seventeen seconds is long enough for exactly two launches five seconds apart, so the
        // name check expects two entries.
        List<(string name, float at)> launched = Specials(17);
        Assert.Equal(new[] { special, special }, launched.Select(s => s.name));
        // The final argument is the number of decimal places, so the gap must round to 5.0.
        Assert.Equal(5, launched[1].at - launched[0].at, 1);
    }

    [Theory]
    [InlineData("TimeAttackMode")]
    [InlineData("HunterMode")]
    public void AlarmClockAddsTenSeconds(string mode)
    {
        Tap(mode);
        Wait(2.5f);
        // The Timer shows whole seconds, so the rise can read 9 rather than 10, depending on where
        // the countdown is within its current second.
        int before = int.Parse(Text("Timer"));
        SliceNew("emoji_pack_default/alarm_clock_special");
        Assert.InRange(int.Parse(Text("Timer")) - before, 9, 10);
        FliesToTimer("TimeAdd");
    }

    [Fact]
    public void HaloAddsALifeInArcadeAfterATimeAttackRound()
    {
        Tap("TimeAttackMode");
        // Seventy seconds carries the sixty-second round past its end, so the retry screen and its
        // MenuButton are present to tap.
        Wait(70);
        Tap("MenuButton");
        Tap("ArcadeMode");
        // PowerupLauncher.emojis is the static list of specials that the arcade round draws from;
        // the halo must be in it after the earlier time-attack round.
        Assert.Contains(PowerupLauncher.emojis, e => e.name == "smiley_halo_special");
        Wait(0.5f);
        SliceNew("emoji_pack_default/smiley_halo_special");
        Wait(0.2f);
        // In arcade the Timer text shows lives, so the halo raises the starting 4 to 5.
        Assert.Equal("5", Text("Timer"));
        FliesToTimer("LifeAdd");
    }

    [Fact]
    public void BombEndsAnArcadeRoundAndCostsTenSecondsInTimeAttack()
    {
        Tap("ArcadeMode");
        Wait(0.5f);
        SliceNew("bomb");
        Wait(0.2f);
        // In arcade, a sliced bomb ends the round, so RetryUI must exist within 0.2 s.
        Assert.NotNull(Find("RetryUI"));
        Tap("MenuButton");
        Tap("TimeAttackMode");
        Wait(2.5f);
        // secondsRemaining is read as a float. The drop must be 10 for the bomb plus at most 1 for
        // time passing during the slice.
        float before = PlayerControllerTimeAttack.secondsRemaining;
        SliceNew("bomb");
        Assert.NotNull(Find("Explosion"));
        Assert.InRange(before - PlayerControllerTimeAttack.secondsRemaining, 10, 11);
    }

    [Fact]
    public void SnowflakeFreezesTimeToHalfForTenSeconds()
    {
        Tap("TimeAttackMode");
        Wait(1);
        SliceNew("emoji_pack_1/snowflake_special");
        float start = Time.time;
        FrostEffect frost = Camera.main.GetComponent<FrostEffect>();
        EmojiLauncher launcher = Find("EmojiLauncher").GetComponent<EmojiLauncher>();
        bool faster = false;
        // At time scale 0.5, these 1140 steps of a sixtieth advance Time.time by about 9.5 s. That
        // leaves the end of the ten-second effect to the shorter loop below.
        for (int f = 0; f < 60 * 19; f++)
        {
            Engine.Step(GameHost.Frame);
            // faster only ever turns true. Once the launcher's TimeToLaunch equals 0.2 on any
            // frame, it stays true.
            faster |= launcher.TimeToLaunch == 0.2f;
        }
        Assert.True(faster);
        Assert.True(frost.enabled);
        Assert.Equal(0.3f, frost.FrostAmount, 3);
        // fixedDeltaTime is 0.02 times the scale: 0.5 gives 0.01, and 0.9 gives 0.018.
        Assert.Equal((0.5f, 0.01f), (Time.timeScale, Time.fixedDeltaTime));
        // This runs at most 90 more frames and stops as soon as FrostMode is gone, because a
        // destroyed Unity object tests false.
        for (int f = 0; f < 90 && Find("FrostMode"); f++) Engine.Step(GameHost.Frame);
        Assert.InRange(Time.time - start, 9.9f, 10.1f);
        Assert.False(frost.enabled);
        Assert.Equal((0.9f, 0.018f), (Time.timeScale, Time.fixedDeltaTime));
    }

    [Fact]
    public void PeachSlowsTimeToATenthAndCountsEachSlice()
    {
        Tap("TimeAttackMode");
        Wait(1);
        int score = PlayerController.totalScore;
        SliceNew("emoji_pack_3/peach_special");
        SliceNew("emoji_pack_3/peach_special", -9, 15);
        // The filter y < 16 selects the peach placed at y 15 rather than the one at 18, and
        // strokes it again, so at least three slices are counted.
        SwipeAcross(Emoji().First(e => e.GetComponent<PeachModeWhenSliced>() && e.transform.position.y < 16));
        int more = PlayerController.totalScore - score;
        Assert.True(more > 2);
        // The peach score text shows the same gain as totalScore, with a plus sign in front.
        Assert.Equal("+" + more, Text("PeachModeScoreText"));
        Wait(5);
        Assert.Equal(0.1f, Time.timeScale);
        // During slow motion the field of view must lie between 45 and 49, below the 50 it returns
        // to afterward.
        Assert.InRange(Camera.main.fieldOfView, 45, 49);
        Wait(5.5f);
        Assert.Equal(0.9f, Time.timeScale);
        Assert.Equal(50, Camera.main.fieldOfView);
        Assert.Null(Find("PeachUI"));
        // A peach piece that drifts past x 10 ends it early.
        SliceNew("emoji_pack_3/peach_special", 9.5f);
        Assert.Equal(0.1f, Time.timeScale);
        // Every peach piece is pushed right at 5 units a second so that it crosses x 10 well
        // before the effect would end on its own.
        foreach (GameObject piece in Emoji().Where(e => e.GetComponent<PeachModeWhenSliced>())) piece.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
        Wait(2);
        Assert.Equal(0.9f, Time.timeScale);
    }

    [Fact]
    public void SeashellFloatsTheUnderwaterPreviewForFifteenSeconds()
    {
        Tap("EmojiPacks");
        Tap("PreviewUnderwaterPack");
        Wait(1);
        SliceNew("emoji_pack_4/seashell_special");
        // The sliced seashell turns gravity upward at a strength of one unit.
        Assert.Equal(Vector3.up, Physics.gravity);
        AudioSource sound = Find("WaterMode").GetComponent<AudioSource>();
        Transform fish = Find("Fish").transform;
        UnderwaterEffect underwater = Camera.main.GetComponent<UnderwaterEffect>();
        Assert.True(underwater.enabled);
        float fishX = fish.position.x;
        // As in Specials, seen restricts the checks to emoji launched during the loop. Specials
        // are excluded from the velocity checks.
        HashSet<GameObject> seen = new HashSet<GameObject>(Emoji());
        int launched = 0;
        for (int f = 0; f < 60 * 14; f++)
        {
            Engine.Step(GameHost.Frame);
            foreach (Rigidbody e in Emoji().Where(e => seen.Add(e) && !e.name.Contains("special")).Select(e => e.GetComponent<Rigidbody>()))
            {
                launched++;
                // Each new emoji must rise at 1 to 2 units a second and spin about x.
                Assert.InRange(e.velocity.y, 1, 2);
                Assert.NotEqual(0, e.angularVelocity.x);
            }
        }
        // The effect must still be active after these 14 s of steps and must have ended after the
        // further 3.5 s wait.
        Assert.True(launched > 3);
        Assert.True(sound.isPlaying);
        Assert.NotEqual(fishX, fish.position.x);
        Assert.Equal(Vector3.up, Physics.gravity);
        Wait(3.5f);
        // Gravity returns to (0, -12.5, 0), the value it is compared against here.
        Assert.Equal(new Vector3(0, -12.5f, 0), Physics.gravity);
        Assert.False(sound.isPlaying);
        Assert.False(underwater.enabled);
        Assert.Null(Find("WaterMode"));
        // The preview runs on the Player's time-attack controller, which must still be present
        // after the effect ends.
        Assert.NotNull(Find("Player").GetComponent<PlayerControllerTimeAttack>());
    }

    [Fact]
    public void LionMakesEachSliceWorthTwoForTenSecondsInTheAnimalPreview()
    {
        Tap("EmojiPacks");
        Tap("PreviewAnimalPack");
        Wait(1);
        SliceNew("emoji_pack_2/lion_special");
        // JungleMode is a static flag on PlayerController that is set while the lion's effect
        // lasts.
        Assert.True(PlayerController.JungleMode);
        SliceNew("emoji_pack_2/cat");
        // One cat slice gives a Combo of 2 while the flag is set; after it clears, the same slice
        // gives 1.
        Assert.Equal("2", Text("Combo"));
        // The attack object is looked up among Engine.Live objects by its clone name.
        Assert.Contains(Engine.Live(), g => g.name == "JungleModeAttack(Clone)");
        Wait(10);
        // JungleMode still exists at 10 s and the flag is clear 1.5 s later, so the effect ends
        // between those points.
        Assert.NotNull(Find("JungleMode"));
        Wait(1.5f);
        Assert.False(PlayerController.JungleMode);
        SliceNew("emoji_pack_2/cat");
        Assert.Equal("1", Text("Combo"));
    }

    [Fact]
    public void RoundsStartAtNineTenthsAndSpeedUpAfterThirtySeconds()
    {
        Tap("TimeAttackMode");
        // Game speed starts at 0.9 and stays there through the first 32 s.
        Assert.Equal(0.9f, Time.timeScale);
        Wait(32);
        Assert.Equal(0.9f, Time.timeScale);
        Wait(12);
        // By 44 s the speed has begun to climb and must read between 0.91 and 0.93.
        Assert.InRange(Time.timeScale, 0.91f, 0.93f);
        // Slow motion keeps its own time scale, then gives back the game speed.
        SliceNew("emoji_pack_1/snowflake_special");
        Wait(6);
        Assert.Equal(0.5f, Time.timeScale);
        Wait(15);
        // After the snowflake ends, the time scale matches PlayerController.gameSpeed within
        // 0.005. fixedDeltaTime is then 0.02 times that scale; for example, 0.93 gives 0.0186,
        // checked to four places.
        Assert.Equal(PlayerController.gameSpeed, Time.timeScale, 0.005);
        Assert.Equal(Time.timeScale * 0.02f, Time.fixedDeltaTime, 4);
        Assert.True(Time.timeScale > 0.92f);
    }
}
