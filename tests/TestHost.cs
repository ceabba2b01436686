using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ExitGames.Client.Photon;
using Svelto.IoC;
using UnityEngine;
using UnityEngine.Networking;

// The tests' part of the host: runs the garage scene from EditorContext's start while a player object plays the test's steps, and reaches the garage root's container as the scene's context holds it.
internal static class TestHost
{
    // Each frame retries the first step until it reports that it ran.
    sealed class Player : MonoBehaviour
    {
        internal static Queue<Func<bool>> steps = new Queue<Func<bool>>();

        void Update()
        {
            if (steps.Count > 0 && steps.Peek()())
                steps.Dequeue();
        }
    }

    static TextWriter _console;

    internal static int StepsLeft { get { return Player.steps.Count; } }

    // Sends what the program logs to the returned writer until Stop.
    internal static StringWriter Start()
    {
        _console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        return output;
    }

    internal static void Stop()
    {
        Console.SetOut(_console);
        Input.ResetInputState();
        EngineLoop.Reset();
        GameServerStandIn.Clear();
        Resources.ClearRegistered();
        GameStaticState.CubeTypeDefinitions = null;
        GameStaticState.HashKeys = null;
        GameStaticState.UnlockedTags = null;
        GameStaticState.EntityLookup.Clear();
        GameStaticState.CubeRarityById = null;
        GameStaticState.UpgradeIdMap = null;
        GameStaticState.PendingNotifications = null;
        GameStaticState.NetworkClock = null;
        GameStaticState.MatchmakingState = null;
        Authentication.User.Instance().Username = null;
        SceneObjects.Roots.Clear();
        BattleServerStandIn.Clear();
        new PlatformInfo().SetGameMode(GameModeType.Normal, null);
        UnityEngine.SceneManagement.SceneManager.sceneLoader = null;
    }

    // Starts the host, loads the named scene as the program does and runs its first three frames.
    internal static void LoadScene(string name)
    {
        Program.StartHost();
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        for (int frame = 0; frame < 3; frame++)
            EngineLoop.RunFrame();
    }

    // Runs the garage scene for the given frames with the player's steps and returns what the program logged.
    internal static string RunGarage(int frames, params Func<bool>[] steps)
    {
        StringWriter output = Start();
        try
        {
            Player.steps = new Queue<Func<bool>>(steps);
            new GameObject("Player").AddComponent<Player>();
            Program.RunScene(new[] { "EditorContext" }, frames);
        }
        finally
        {
            Stop();
        }
        return output.ToString();
    }

    // Starts a battle root as the host does, with the battle's entry data served (the player's robot given, else one cube whose
    // asset fitCube may fit), runs ten frames, and calls check while the scene still runs.
    internal static string RunBattle(string root, Action check, byte[] robot = null, Action<GameObject> fitCube = null)
    {
        StringWriter output = Start();
        try
        {
            Program.StartHost();
            BattleSceneRoots.Load(root, robot ?? BattleSceneRoots.OneCube);
            fitCube?.Invoke(Resources.Load<GameObject>("1").GetComponent<CubeInstance>().simulationCube);
            BattleScene.Load(root, Program.FindBehaviour(root));
            for (int frame = 0; frame < 10; frame++)
            {
                EngineLoop.RunFrame();
            }
            check();
        }
        finally
        {
            Stop();
        }
        return output.ToString();
    }

    // The player holds the button with the given hidden name for one frame, then releases it.
    internal static void PressButton(int buttonId)
    {
        Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(buttonId), true);
        EngineLoop.RunFrame();
        Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(buttonId), false);
    }

    // The battle root's container, as the root's context holds it.
    internal static IContainer BattleContainer(string root)
    {
        return ((InstallerBase)Field(GameObject.Find(root).GetComponent<UnityContext>(), "_applicationRoot")).GetContainer();
    }

    internal static IContainer Container()
    {
        return ((GameCompositionRoot3)Field(UnityEngine.Object.FindObjectOfType<EditorContext>(), "_applicationRoot")).GetContainer();
    }

    internal static T Build<T>() where T : class
    {
        return Container().Build<T>();
    }

    internal static object Field(object owner, string name)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
                return field.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().Name, name);
    }
}
