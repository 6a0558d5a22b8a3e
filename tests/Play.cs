// What every test shares: a fresh boot of the game as the example starts it, and small ways to look at the world.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : System.IDisposable
{
    /// <summary>The game's statics as a new process has them, put back before each boot.</summary>
    static readonly Dictionary<FieldInfo, object> fresh = typeof(PlayerController).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.Name.Contains('<') && !f.DeclaringType.Name.Contains('<'))
        .ToDictionary(f => f, f => f.GetValue(null));

    protected Play()
    {
        foreach (KeyValuePair<FieldInfo, object> kv in fresh) kv.Key.SetValue(null, kv.Value is System.ICloneable c ? c.Clone() : kv.Value);
        UnityEngine.Random.InitState(7);
        GameHost.Boot();
        Engine.Run(2);
    }

    /// <summary>Nothing that the game ran threw or logged an error.</summary>
    public void Dispose() { Assert.Empty(Engine.Errors); }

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
