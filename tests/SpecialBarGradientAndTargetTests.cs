/*
 * These tests cover three separate pieces. The first is the arcade timer bar for the next special,
 * which only fills while lives are at 9 or more. The second is the Gradient mesh modifier, which
 * recolours the vertices of a quad. The third is Target's static list of live targets. Reds feeds
 * a 20 by 10 quad through Gradient.ModifyMesh and reads back each vertex's red channel, so the
 * colour tests compare plain bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpecialBarGradientAndTargetTests : PowerPlay
{
    [Fact]
    public void ArcadeSpecialCountsFifteenSecondsOnlyAtNineLivesOrMore()
    {
        Tap("ArcadeMode");
        Image bar = Find("NextSpecialTimer").GetComponent<Image>();
        Wait(1);
        Assert.Equal(0, bar.fillAmount);
        // Lives are set directly on the static field to cross the 9-life threshold.
        PlayerControllerArcade.livesRemaining = 100;
        Assert.Empty(Specials(8));
        Assert.InRange(bar.fillAmount, 0.45f, 0.5f);
        // Below 9 the bar empties and the launch waiting is called off.
        PlayerControllerArcade.livesRemaining = 8;
        Wait(0.5f);
        Assert.Equal(0, bar.fillAmount);
        PlayerControllerArcade.livesRemaining = 100;
        // Even at 16.5 no special has launched yet and the bar is nearly full. The next 0.3 brings
        // exactly one, and it matches the icon shown.
        Assert.Empty(Specials(16.5f));
        Assert.InRange(bar.fillAmount, 0.95f, 1);
        string icon = Find("NextSpecial").GetComponent<Image>().sprite.name;
        Assert.Equal(icon, Assert.Single(Specials(0.3f)).name + "_icon");
        Assert.True(bar.fillAmount < 0.05f);
    }

    static byte[] Reds(Gradient gradient)
    {
        VertexHelper quad = new VertexHelper();
        // Vertices are added in the order bottom left, top left, top right, bottom right, which
        // fixes the order of the returned bytes.
        foreach (Vector3 corner in new[] { new Vector3(0, 0, 0), new Vector3(0, 10, 0), new Vector3(20, 10, 0), new Vector3(20, 0, 0) })
            quad.AddVert(new UIVertex { position = corner });
        quad.AddTriangle(0, 1, 2);
        quad.AddTriangle(2, 3, 0);
        gradient.ModifyMesh(quad);
        UIVertex v = new UIVertex();
        // PopulateUIVertex reuses one UIVertex, so only the red byte is copied out each time.
        return Enumerable.Range(0, 4).Select(i => { quad.PopulateUIVertex(ref v, i); return v.color.r; }).ToArray();
    }

    [Fact]
    public void GradientRunsFromEndColourToStartColourAcrossAQuad()
    {
        Gradient gradient = new GameObject("Banner").AddComponent<Gradient>();
        // Corners: bottom left, top left, top right, bottom right; white over black.
        Assert.Equal(new byte[] { 0, 255, 255, 0 }, Reds(gradient));
        gradient.Offset = 0.5f;
        // An offset of 0.5 halves the red at the top corners from 255 to 127.
        Assert.Equal(new byte[] { 0, 127, 127, 0 }, Reds(gradient));
        gradient.GradientType = Gradient.Type.Horizontal;
        // Horizontal moves the colour to the right-hand corners. Changing to a negative offset
        // then lifts the left corners to 127 as well.
        Assert.Equal(new byte[] { 0, 0, 127, 127 }, Reds(gradient));
        gradient.Offset = -0.5f;
        Assert.Equal(new byte[] { 127, 127, 255, 255 }, Reds(gradient));
        gradient.enabled = false;
        // When disabled, the mesh keeps the default vertex colour, which is all zero.
        Assert.Equal(new byte[4], Reds(gradient));
        gradient.enabled = true;
        // An empty mesh must pass through without throwing.
        gradient.ModifyMesh(new VertexHelper());
    }

    [Fact]
    public void TargetsAreListedOnlyWhileEnabled()
    {
        GameObject g = new GameObject("Mark");
        Renderer look = g.AddComponent<Renderer>();
        Target target = g.AddComponent<Target>();
        Assert.Same(look, target.renderer);
        Assert.Equal(new[] { target }, Target.targets);
        target.enabled = false;
        Assert.Empty(Target.targets);
        target.enabled = true;
        g.SetActive(false);
        Assert.Empty(Target.targets);
        g.SetActive(true);
        Assert.Single(Target.targets);
        // The list is exposed read-only, so outside code cannot add to it.
        Assert.Throws<NotSupportedException>(() => Target.targets.Add(target));
        UnityEngine.Object.Destroy(g);
        // Destroy takes effect only at the end of the frame, so one step is needed before the
        // target leaves the list.
        Engine.Step(GameHost.Frame);
        Assert.Empty(Target.targets);
    }
}
