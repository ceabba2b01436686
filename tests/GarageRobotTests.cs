using System;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;
using Svelto.IoC;
using UnityEngine;
using Xunit;

public class GarageRobotTests : IDisposable
{
    // A scene object the garage's context injects, as it injects the scene's views.
    sealed class Probe : MonoBehaviour
    {
        [Inject] internal ConfigProvider Cubes { get; set; }
    }

    readonly TextWriter _console = Console.Out;
    readonly StringWriter _output = new StringWriter();
    GameObject _context;

    public GarageRobotTests()
    {
        Console.SetOut(_output);
    }

    public void Dispose()
    {
        if (_context != null)
            UnityEngine.Object.Destroy(_context);
        EngineLoop.RunFrame();
        Console.SetOut(_console);
        EngineLoop.Reset();
        GameServerStandIn.Clear();
    }

    Probe StartGarage(int frames)
    {
        Program.LoadSceneAssets();
        _context = new GameObject("EditorContext");
        Program.LoadSceneObjects(_context);
        Probe probe = new GameObject("Probe").AddComponent<Probe>();
        probe.transform.SetParent(_context.transform);
        _context.AddComponent(Program.FindBehaviour("EditorContext"));
        for (int frame = 0; frame < frames; frame++)
            EngineLoop.RunFrame();
        return probe;
    }

    static void ServeCatalogue()
    {
        var cubes = new Dictionary<string, Hashtable>
        {
            { "1", new Hashtable { { "itemWidth", 100 } } },
            { "2", new Hashtable { { "itemWidth", 200 } } },
            { "5", new Hashtable { { "itemLevel", 1 } } },
        };
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, cubes } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int> { { 1, 10 }, { 2, 4 } } } }, null);
    }

    [Fact]
    public void TheGarageStartLoadsTheCubeCatalogueIntoTheRepository()
    {
        ServeCatalogue();
        Probe probe = StartGarage(3);
        Assert.Equal(100, probe.Cubes.GetHealth(1));
        Assert.Equal(200, probe.Cubes.GetHealth(2));
        CubeTypeData clone = probe.Cubes.TryGetCubeTypeData(new CubeTypeID(5));
        Assert.Equal(100, clone.cubeData.health);
        Assert.Equal(new CubeTypeID(5), clone.cubeData.cubeType);
    }
}
