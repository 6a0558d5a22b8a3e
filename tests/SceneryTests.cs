/*
 * Tests the background scripts, some already in the booted scene and others added to bare
 * GameObjects the test creates: cloud drift, sunburst rotation, a follow camera, the slice destroy
 * callback and a swimming fish. Each test finds or adds one component, advances frames through
 * Wait or Engine.Step, and checks transforms or fields.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : PowerPlay
{
    [Fact]
    public void CloudsDriftToAndFroAndFollowGod()
    {
        Transform cloud = Find("Cloud").transform;
        Wait(13);
        // The cloud's x is 10 at 13 s, 20 at 28 s and 10 again at 43 s; a precision of 0 rounds to
        // whole units.
        Assert.Equal(10, cloud.localPosition.x, 0);
        Wait(15);
        Assert.Equal(20, cloud.localPosition.x, 0);
        Wait(15);
        Assert.Equal(10, cloud.localPosition.x, 0);
        Find("God").transform.position = new Vector3(4, 0, -2);
        Wait(0.1f);
        // Clouds follow God and sit 18 units above it.
        Assert.Equal(new Vector3(4, 18, -2), Find("Clouds").transform.position);
    }

    [Fact]
    public void SunburstTurnsOnceEveryThirtySeconds()
    {
        GameObject sun = new GameObject("Sunburst");
        sun.AddComponent<Image>();
        sun.AddComponent<SunburstRotate>();
        Wait(7.5f);
        // After 7.5 s, a quarter of a thirty-second turn, the angle reads 270. It reads the same
        // again 30 s later.
        Assert.Equal(270, sun.transform.eulerAngles.z, 0);
        Wait(30);
        Assert.Equal(270, sun.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void SmoothFollowEasesBehindTheTargetAndFacesIt()
    {
        Transform target = new GameObject("Ship").transform;
        target.eulerAngles = new Vector3(0, 90, 0);
        SmoothFollow follow = new GameObject("Chase").AddComponent<SmoothFollow>();
        foreach (string damping in new[] { "rotationDamping", "heightDamping" })
            typeof(SmoothFollow).GetField(damping, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(follow, 3f);
        follow.target = target;
        Wait(1 / 60f);
        Assert.InRange(follow.transform.eulerAngles.y, 1, 10);
        Wait(3);
        // The target sits at the origin facing +x. The follower settles at (-10, 5, 0), behind and
        // above it, and looks along (10, -5, 0) toward it.
        Assert.InRange(Vector3.Distance(new Vector3(-10, 5, 0), follow.transform.position), 0, 0.01f);
        Assert.InRange(Vector3.Distance(new Vector3(10, -5, 0).normalized, follow.transform.rotation * new Vector3(0, 0, 1)), 0, 0.001f);
    }

    [Fact]
    public void SliceCallbackGetsTheMeshWhenDestroyed()
    {
        TSCallbackOnDestroy callback = new GameObject("Piece").AddComponent<TSCallbackOnDestroy>();
        Mesh mesh = new Mesh(), got = null;
        callback.mesh = mesh;
        callback.callWithMeshOnDestroy = m => got = m;
        Object.Destroy(callback.gameObject);
        // Destroy is deferred, so the callback has not run before a frame is stepped.
        Assert.Null(got);
        Wait(1 / 60f);
        Assert.Same(mesh, got);
        // After the callback, the component's mesh field is cleared.
        Assert.Null(callback.mesh);
    }

    [Fact]
    public void FishSwimsLevelWithinReachAndTurnsFromWhatItHits()
    {
        GameObject fish = new GameObject("Fish");
        fish.transform.position = new Vector3(2, 10, 0);
        FishMovements swim = fish.AddComponent<FishMovements>();
        swim.maxDist = 5;
        float path = 0;
        for (int f = 0; f < 600; f++)
        {
            Vector3 was = fish.transform.position;
            Engine.Step(GameHost.Frame);
            path += Vector3.Distance(was, fish.transform.position);
            // The fish keeps y at 10 and never strays more than maxDist 5 from startingPoint.
            Assert.Equal(10, fish.transform.position.y);
            Assert.InRange(Vector3.Distance(fish.transform.position, swim.startingPoint), 0, 5.01f);
        }
        // Over 600 frames the fish must cover between 9 and 10.01 units of path.
        Assert.InRange(path, 9, 10.01f);
        fish.AddComponent<Rigidbody>().useGravity = false;
        fish.AddComponent<Collider>();
        GameObject rock = new GameObject("Rock");
        rock.AddComponent<Collider>();
        rock.transform.position = fish.transform.position + new Vector3(0.5f, 0, 0);
        Wait(1 / 60f);
        // After touching the rock half a unit to its right, rndShift becomes (-3, 10, 0).
        Assert.Equal(new Vector3(-3, 10, 0), swim.rndShift);
    }
}
