// Each test starts from a fresh scene of example/'s builder, with its own saved data, after the
// first frame (UIMgr.Start has run and the splash shows). Tests run one at a time: the engine is static.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();

    protected SceneTest()
    {
        // A fresh start: no script's static still points at an object of an earlier scene.
        foreach (Type type in typeof(UIMgr).Assembly.GetTypes())
        {
            for (Type t = type; t != null && !t.ContainsGenericParameters && t.Assembly == type.Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && !f.IsInitOnly) f.SetValue(null, null);
                }
            }
        }
        SceneBuilder.Build(prefs);
        Driver.Frame();
    }

    /// <summary>Runs frames until the splash has handed over to the merge screen.</summary>
    protected static void ToMerge()
    {
        for (int i = 0; i < 300 && Driver.ShownLayer() is SplashLayer; i++) Driver.Frame();
        Assert.IsType<MergeLayer>(Driver.ShownLayer());
    }

    /// <summary>Opens a locked mode as a player does: its ad button, a watched ad, then the unlock clip.</summary>
    protected static void Unlock(string adBtn)
    {
        Click(adBtn);
        Driver.Wait(0.6f);
    }

    /// <summary>Clicks a button that must be there.</summary>
    protected static void Click(string name, int index = -1) => Assert.True(Driver.Click(name, index), "no active button " + name);

    public void Dispose()
    {
        File.Delete(prefs);
        Assert.Empty(Host.Exceptions);
    }
}
