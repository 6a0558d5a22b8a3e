// What every test shares: a fresh boot of the game as the example starts it, and small ways to look at the world.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        UnityEngine.Random.InitState(7);
        PlayerController.PlayedRounds = 0;
        GameHost.Boot();
        Engine.Run(2);
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }
    protected static void Tap(string name) { Assert.True(GameHost.Tap(name), "no button " + name); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    protected static GameObject[] Emoji() { return GameObject.FindGameObjectsWithTag("Emoji"); }

    /// <summary>A swipe straight across the object's place on screen.</summary>
    protected static void SwipeAcross(GameObject target)
    {
        Vector3 at = Camera.main.WorldToScreenPoint(target.transform.position);
        GameHost.Swipe(new Vector2(at.x - 60, at.y), new Vector2(at.x + 60, at.y));
    }
}
