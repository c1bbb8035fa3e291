using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one loaded scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the scenes through the host and plays them by commands, as a player would.</summary>
public abstract class Play
{
    protected readonly Host host = new Host();

    protected static SlimeControl Blue => Slime("Blue");
    protected static SlimeControl Green => Slime("Green");
    protected static BackStage Stage => Find<BackStage>("BackStage");
    protected static MusicPlayer Music => Find<MusicPlayer>("MusicPlayer");

    protected static SlimeControl Slime(string name) => Find<SlimeControl>(name + "Slime");
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static List<WaterdropControl> Drops() =>
        Runtime.Objects.Select(o => o.GetComponent<WaterdropControl>()).Where(drop => drop).ToList();

    protected static TentacleManager Tentacle(SlimeControl slime) =>
        Enumerable.Range(0, slime.transform.childCount).Select(i => slime.transform.GetChild(i).GetComponent<TentacleManager>()).FirstOrDefault(t => t);

    /// <summary>Starts the match from the title with a fixed seed.</summary>
    protected void Match(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        host.Run("click Start");
    }

    protected string Run(params string[] commands)
    {
        string screen = host.Screen();
        foreach (string command in commands) screen = host.Run(command);
        return screen;
    }

    /// <summary>Runs frames one by one until the condition holds, at most limit of them.</summary>
    protected void Until(System.Func<bool> condition, int limit = 400)
    {
        for (int i = 0; i < limit && !condition(); i++) host.Run("wait 1");
        Assert.True(condition());
    }
}
