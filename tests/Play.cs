using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game through the host, with its own save folder; reads what it printed.
/// The random numbers are seeded, so a run is the same each time. Fails the test if game code threw.
/// </summary>
sealed class Play : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "plane-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly bool online;
    public GameHost Host;

    public Play(bool online = false)
    {
        this.online = online;
        Console.SetOut(output);
        UnityEngine.Random.InitState(1);
        Host = new GameHost(Dir, online);
    }

    public PlayerData Data => DataManager.instance.playerData;
    public string All => output.ToString();

    /// <summary>Runs typed lines and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Host.Command(line);
        return output.ToString().Substring(from);
    }

    public void Relaunch() => Host = new GameHost(Dir, online);

    public void Save(Action<PlayerData> change)
    {
        change(Data);
        DataManager.instance.Save();
        Relaunch();
    }

    /// <summary>From Home, presses Play and returns the player once Game runs, flying down, away from the first missile.</summary>
    public GameObject StartGame()
    {
        Do("wait 4", "click PlayButton", "wait 3", "drag 0 -100");
        Assert.Equal("Game", EngineHost.ActiveScene);
        return UnityEngine.Object.FindObjectOfType<InitPlayer>().currentPlayer;
    }

    public static Missile[] Missiles() => UnityEngine.Object.FindObjectsOfType<Missile>().Where(m => m.moving).ToArray();

    /// <summary>Puts an object where the target is and runs a frame, so their colliders meet.</summary>
    public void Touch(GameObject thing, GameObject target)
    {
        thing.SetActive(true);
        thing.transform.position = target.transform.position;
        Do("wait 0.02");
    }

    /// <summary>Sends the first flying missile into the player.</summary>
    public void Crash(GameObject player) => Touch(Missiles()[0].gameObject, player);

    /// <summary>How many times the game printed this so far.</summary>
    public int Count(string printed) => All.Split(printed).Length - 1;

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
        Assert.Empty(EngineHost.Errors);
    }
}
