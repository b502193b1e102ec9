using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh scene, as the start builds it, with saved data in a folder of its own.</summary>
public abstract class Play
{
    protected player gm;

    protected Play()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Start();
    }

    protected void Start()
    {
        Host.Start();
        gm = GameObject.Find("GM").GetComponent<player>();
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static string State(string name) => GameObject.Find(name).GetComponent<Animator>().state;
    protected static string Log() { var s = string.Join("\n", Engine.log); Engine.log.Clear(); return s; }
    protected static void Wait(float seconds) => Host.Wait(seconds);

    protected void Coins(long coins)
    {
        gm.金币 = coins * 5;
        gm.同步金币();
    }

    /// <summary>A ball of the type at (x, y) under 主体, as a merge makes one.</summary>
    protected Ball Spawn(int type, float x, float y)
    {
        var b = UnityEngine.Object.Instantiate(gm.球[type]);
        b.transform.position = new Vector3(x, y);
        b.transform.parent = gm.主体.transform;
        return b.GetComponent<Ball>();
    }

    /// <summary>The types of the balls in play, not the one waiting at the top.</summary>
    protected static int[] Types() => Host.Balls().Where(b => !b.等待).Select(b => b.类型).ToArray();
}
