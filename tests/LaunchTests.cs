/*
 * Two xUnit tests drive the game frame by frame through the PowerPlay base class and GameHost, and
 * check what the EmojiLauncher sends out. The first enters time attack mode and steps up to 72000
 * frames. During those frames it raises the score at fixed points and labels each frame's new
 * emoji until all five launch patterns have been seen. The second opens and closes the store,
 * enters time attack mode, then slices the party popper up to four times until a bomb is launched.
 * For each party it checks the spacing between launches, the party's length and the bomb speed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests : PowerPlay
{
    [Fact]
    public void EmojiLauncherRunsEachPatternAndTakesTheBombPastTen()
    {
        Tap("TimeAttackMode");
        EmojiLauncher launcher = Find("EmojiLauncher").GetComponent<EmojiLauncher>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        HashSet<string> shown = new HashSet<string>();
        HashSet<float> sweep = new HashSet<float>();
        PlayerController.AddScore(10);
        // The loop stops at 72000 frames at most, or earlier once all five labels are in shown.
        for (int f = 0; f < 60 * 1200 && shown.Count < 5; f++)
        {
            // Before frame 900 the score is 10, and the assertion below allows no bomb then;
            // adding 41 makes it 51.
            if (f == 900) PlayerController.AddScore(41);
            if (GameHost.Tap("RetryButton")) PlayerController.AddScore(51);
            Engine.Step(GameHost.Frame);
            bool bomb = launcher.emojisToLaunch.Any(e => e.name == "bomb");
            Assert.True(f >= 900 || !bomb, "a bomb at a score of 10");
            if (bomb) shown.Add("bomb");
            if (bomb && launcher.emojisToLaunch.Count <= 3) shown.Add("bomb wave");
            // A row is launched in one frame; single launches come from x 0 (standard) or from ever new places (sweep).
            float[] xs = Emoji().Where(e => seen.Add(e) && !e.name.Contains("special")).Select(e => e.transform.position.x).ToArray();
            // A row needs at least four new emoji in one frame, all at different x positions.
            if (xs.Length >= 4 && xs.Distinct().Count() == xs.Length) shown.Add("row");
            if (xs.Length == 1 && xs[0] == 0) shown.Add("standard");
            else if (xs.Length == 1) sweep.Add(xs[0]);
            // Sweep is only shown after more than four distinct x positions of single launches
            // away from 0.
            if (sweep.Count > 4) shown.Add("sweep");
            Assert.All(xs, x => Assert.InRange(x, -5, 5));
        }
        // shown is sorted, so the order in which the patterns first appeared does not matter.
        Assert.Equal(new[] { "bomb", "bomb wave", "row", "standard", "sweep" }, shown.OrderBy(s => s));
    }

    [Fact]
    public void PartyStreamsTheWholePackEveryFifthOfASecondForTenWithInertBombs()
    {
        Tap("EmojiPacks");
        Tap("CloseStore");
        Tap("TimeAttackMode");
        EmojiLauncher launcher = Find("EmojiLauncher").GetComponent<EmojiLauncher>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        int bombs = 0;
        // Parties until one of them has launched a bomb (the pack holds one among 16).
        for (int party = 0; party < 4 && bombs == 0; party++)
        {
            SliceNew("emoji_pack_default/party_popper_special");
            ParticleSystem confetti = Find("PartyMode").GetComponent<ParticleSystem>();
            Assert.True(confetti.isPlaying);
            float start = Time.time, last = 0;
            int launches = 0;
            for (int f = 0; f < 700 && Find("PartyMode"); f++)
            {
                Engine.Step(GameHost.Frame);
                List<GameObject> fresh = Emoji().Where(e => seen.Add(e) && !e.name.Contains("special")).ToList();
                // Emoji from frames where the launch list is not the whole pack are already added
                // to seen, so they are never counted later.
                if (!launcher.emojisToLaunch.SequenceEqual(launcher.emojis)) continue;
                foreach (GameObject e in fresh)
                {
                    // The first launch has no gap to check, and each later one must follow the
                    // previous one after 0.19 to 0.22 seconds.
                    if (launches++ > 0) Assert.InRange(Time.time - last, 0.19f, 0.22f);
                    last = Time.time;
                    bombs += e.name == "bomb" ? 1 : 0;
                    // Only bombs may leave with an upward speed below 1.
                    Assert.Equal(e.name == "bomb", e.GetComponent<Rigidbody>().velocity.y < 1);
                }
            }
            // The party is measured from the slice and must last between 9.8 and 10.1 seconds.
            Assert.InRange(Time.time - start, 9.8f, 10.1f);
            Assert.True(launches > 5);
            Assert.Equal(0.5f, launcher.TimeToLaunch);
            Assert.False(confetti.isPlaying || PlayerController.PartyMode);
        }
        Assert.True(bombs > 0);
    }
}
