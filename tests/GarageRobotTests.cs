using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        [Inject] internal CubeWorld Grid { get; set; }
        [Inject] internal MachineLoadController Loader { get; set; }
        [Inject] internal WeaponOrderManager WeaponOrder { get; set; }
        [Inject] internal MothershipSessionController Session { get; set; }
    }

    readonly TextWriter _console = Console.Out;
    readonly StringWriter _output = new StringWriter();
    GameObject _context;

    public GarageRobotTests()
    {
        ClearCaches();
        Console.SetOut(_output);
    }

    static void ClearCaches()
    {
        GameStaticState.CubeTypeDefinitions = null;
        GameStaticState.HashKeys = null;
        GameStaticState.EntityLookup.Clear();
    }

    public void Dispose()
    {
        if (_context != null)
            UnityEngine.Object.Destroy(_context);
        EngineLoop.RunFrame();
        Console.SetOut(_console);
        EngineLoop.Reset();
        GameServerStandIn.Clear();
        ClearCaches();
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

    // The robot's bytes as MachineModel reads them: a count, then each cube's type, position, face and rotation.
    static byte[] RobotBytes(params uint[] cubeTypes)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write(cubeTypes.Length);
        for (int i = 0; i < cubeTypes.Length; i++)
        {
            writer.Write(cubeTypes[i]);
            writer.Write(new byte[] { (byte)(10 + i), 0, 10, 0, 0 });
        }
        return stream.ToArray();
    }

    static void ServeRobot(uint robotId, int[] weaponOrder, params uint[] cubeTypes)
    {
        GameServerStandIn.RegisterResponse(43, 0, new Dictionary<byte, object>
        {
            { 45, (int)robotId }, { 49, RobotBytes(cubeTypes) }, { 51, 0 }, { 52, weaponOrder }, { 56, new int[0] }, { 59, 1 }, { 60, true }
        }, null);
    }

    [Fact]
    public void TheGarageLoadsTheServedRobotIntoTheGrid()
    {
        ServeCatalogue();
        ServeRobot(7, new int[0], 1, 2, 2);
        Probe probe = StartGarage(3);
        Assert.Equal(3, probe.Grid.GetActiveCount());
        Assert.False(probe.Loader.IsLoading());
    }

    [Fact]
    public void SavingAfterAChangeSendsTheRobotsBytesAndColours()
    {
        ServeCatalogue();
        ServeRobot(7, new[] { 3 }, 1, 2, 2);
        GameServerStandIn.RegisterResponse(41, 0, new Dictionary<byte, object> { { 1, 0 } }, null);
        GameServerStandIn.RegisterResponse(32, 0, null, null);
        Probe probe = StartGarage(3);
        probe.Grid.RemoveCube(new Byte3(11, 0, 10));
        probe.Session.ForceSave(null);
        EngineLoop.RunFrame();
        OperationRequest save = Sent(41);
        KeyedItemList cubes = new MachineModel((byte[])save.Parameters[49]).GetCubeList();
        Assert.Equal(2, cubes.GetCount());
        Assert.Equal(new[] { 1u, 2u }, new[] { cubes[0].Sequence, cubes[1].Sequence }.OrderBy(t => t));
        Assert.Equal(new[] { 3 }, (int[])save.Parameters[52]);
        Assert.Equal(7, Sent(32).Parameters[31]);
    }

    static OperationRequest Sent(byte operationCode)
    {
        return GameServerStandIn.ReceivedRequests(GameServerStandIn.AnyApplication).Last(r => r.OperationCode == operationCode);
    }

    [Fact]
    public void TheWeaponOrderListsTheLoadedRobotsWeapons()
    {
        ServeCatalogue();
        ServeRobot(7, new[] { 3, 5 }, 1, 2);
        Probe probe = StartGarage(3);
        Assert.Equal(new[] { 3, 5 }, probe.WeaponOrder.GetWeaponList()._order.ToArray());
    }

    [Fact]
    public void AFailedRobotRequestReleasesTheLoadingScreen()
    {
        ServeCatalogue();
        Probe probe = StartGarage(3);
        Assert.Equal(0, probe.Grid.GetActiveCount());
        Assert.False(probe.Loader.IsLoading());
        Assert.Contains("MachineDataRequest (operation 43) failed", _output.ToString());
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
