using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no objects, its own persistentDataPath folder, a local network, a known
// seed and the host's scene builders; what the stand-ins print is kept in Output.
public abstract class GameTest : IDisposable
{
    readonly TextWriter standardOutput = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    public void Dispose()
    {
        Console.SetOut(standardOutput);
        Engine.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }
}
