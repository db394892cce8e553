using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the stand-in afresh, with its settings in a file of its own.</summary>
public abstract class EngineTest : IDisposable
{
    private readonly string prefsFile = Path.GetTempFileName();

    protected EngineTest()
    {
        PlayerPrefs.path = prefsFile;
        Engine.Reset();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose() => File.Delete(prefsFile);

    /// <summary>A camera at eye height looking along +Z, so screen point (400, 300) aims straight ahead.</summary>
    protected static Camera Eye()
    {
        var eye = new GameObject("Camera");
        eye.transform.position = new Vector3(0, 1.5f, 0);
        return eye.AddComponent<Camera>();
    }

    protected static GameObject Box(string name, string tag, Vector3 position, bool trigger = false)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        o.AddComponent<BoxCollider>().isTrigger = trigger;
        return o;
    }

    protected static GameObject Hidden(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    protected static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    protected static Animation Clips(GameObject o, float length, params string[] names)
    {
        Animation animation = o.AddComponent<Animation>();
        foreach (string n in names) animation.AddClip(new AnimationClip { length = length }, n);
        return animation;
    }

    /// <summary>Sets a field by name, as the editor's inspector would, private ones too.</summary>
    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    protected static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    /// <summary>A new start of the program: objects and memory go, the settings file stays.</summary>
    protected static void Restart() => Engine.Reset();
}
