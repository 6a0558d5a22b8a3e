// Slicing and combos: a stroke cuts what it crosses in two; kills in one stroke make a combo, banked on release.
using System.Linq;
using UnityEngine;
using Xunit;

public class SliceTests : Round
{
    [Fact]
    public void ASwipeAcrossAnEmojiSlicesItAndTheComboBanksOnRelease()
    {
        Tap("TimeAttackMode");
        AudioSource splat = Find("AudioSplat").GetComponent<AudioSource>();
        Until(() => Emoji().Length > 1);
        // The swipe runs straight up from (1200, 10) to (1200, 710) in screen space, and the
        // checks after it show it hit nothing: no score, no combo, no splat sound and no piece
        // with the _sliced suffix. That baseline lets the later changes be pinned on the targeted
        // drag.
        GameHost.Swipe(new Vector2(1200, 10), new Vector2(1200, 710));
        Assert.Equal("0", Text("Score"));
        Assert.Equal("", Text("Combo"));
        Assert.False(splat.isPlaying);
        Assert.DoesNotContain(Emoji(), e => e.name.EndsWith("_sliced"));
        GameObject target = Target();
        Vector3 p = target.transform.position;
        // The stroke runs 1.2 units either side of the target's centre, so it must cross it.
        Drag(6, p - V(1.2f, 0), p + V(1.2f, 0));
        GameObject[] pieces = Emoji().Where(e => e.name == target.name + "_sliced").ToArray();
        Assert.Equal(2, pieces.Length);
        // Unity's bool conversion of a GameObject is false once it is destroyed, so the whole
        // emoji has been replaced by the two pieces.
        Assert.False(target);
        Assert.True(splat.isPlaying);
        Assert.Equal("1", Text("Combo"));
        // The kill shows in Combo at once, but Score only changes on Release.
        Assert.Equal("0", Text("Score"));
        Release();
        Assert.Equal("1", Text("Score"));
        // The pieces must end up more than 0.3 units further apart after 0.2 seconds than they
        // were at release.
        float gap = (pieces[0].transform.position - pieces[1].transform.position).magnitude;
        Wait(0.2f);
        Assert.True((pieces[0].transform.position - pieces[1].transform.position).magnitude > gap + 0.3f);
    }

    [Fact]
    public void AStrokeCutsAnEmojiInTheFrameAfterItsLaunch()
    {
        Tap("TimeAttackMode");
        float y = Find("EmojiLauncher").transform.position.y + 0.2f;
        // The pointer is held down just above the launcher before any new emoji exists.
        Engine.SetPointer(Camera.main.WorldToScreenPoint(V(-12.5f, y)), true);
        GameObject[] before = Emoji();
        GameObject launched = null;
        Until(() => (launched = Emoji().Except(before).FirstOrDefault(e => !e.name.Contains("special"))) != null);
        // Moving the held pointer across the launcher's height makes the stroke cross the new
        // emoji's path, which must destroy it within a single frame.
        Engine.SetPointer(Camera.main.WorldToScreenPoint(V(12.5f, y)), true);
        Frame();
        Assert.False(launched);
        Release();
        Assert.NotEqual("0", Text("Score"));
    }

    [Fact]
    public void OneStrokeThroughThreeEmojiBanksSix()
    {
        Tap("TimeAttackMode");
        // With gravity at zero, the placed emoji stay at height 12, where the stroke passes.
        Physics.gravity = Vector3.zero;
        foreach (float x in new[] { -3f, 0f, 3f }) Place("angry", x, 12);
        Drag(6, V(-5, 12), V(5, 12));
        Assert.Equal("3", Text("Combo"));
        Release();
        // Three kills in one stroke bank 6 rather than 3.
        Assert.Equal("6", Text("Score"));
    }
}
