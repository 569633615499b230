using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a fresh scene through the example's host, from empty PlayerPrefs and, as in a
/// new process, with no store connection left over in PurchaseManager.
/// </summary>
public abstract class Play
{
    protected Host host;

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        typeof(PurchaseManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        host = new Host();
    }

    protected Scene scene => host.scene;
    protected BabyController baby => host.scene.baby;

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Run(line);
        }
    }

    protected string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(lines);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // What PlatformGen does with a pool, where a test needs a given one.
    protected GameObject Spawn(int pool)
    {
        GameObject spawned = scene.platformGen.thePlatformPoolings[pool].GetPooledPlatform();
        spawned.SetActive(true);
        return spawned;
    }

    protected void TakePowerUp(int pool)
    {
        Run("touch " + Spawn(pool).name + " Player", "frames 1");
    }

    protected static Vector3 Position(GameObject o) => o.transform.position;
}
