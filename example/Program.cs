// The host's part: loads the "scene" by creating the context MonoBehaviour named on the command line,
// runs the stand-in engine's player loop for some frames, destroys it, and runs the library's example.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public const int Frames = 10;

    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--library")
        {
            LibraryExample.Run();
            return 0;
        }
        string[] names = args.Length > 0 ? args : new[] { "EditorContext" };
        Array.ForEach(names, BattleSceneRoots.Load);
        return RunScene(names, Frames);
    }

    // A scene's script by its name; a composition root by its name is started the way a scene's context starts it.
    public static Type FindBehaviour(string name)
    {
        Type[] types = typeof(UnityContext).Assembly.GetTypes();
        Type behaviour = types.FirstOrDefault(t => t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract);
        Type root = types.FirstOrDefault(t => t.Name == name && typeof(Svelto.Context.ICompositionRoot).IsAssignableFrom(t)
            && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
        return behaviour ?? (root == null ? null : typeof(UnityContext<>).MakeGenericType(root));
    }

    // The garage scene's prefabs that GameCompositionRoot3 reads into: the UI canvas, whose first child is the root
    // its screens go under, the party popup menu with its view, and the loading screen the error panel is built from.
    static void LoadSceneAssets()
    {
        var canvas = new GameObject(ObfuscatedStrings.GetString(1517029431));
        new GameObject("UI Root").transform.SetParent(canvas.transform);
        Resources.Register(canvas.name, canvas);
        var partyMenu = new GameObject(ObfuscatedStrings.GetString(1517029376));
        partyMenu.AddComponent(typeof(UnityContext).Assembly.GetType("Robocraft.GUI.GenericPopupMenuView"));
        Resources.Register(partyMenu.name, partyMenu);
        var loadingScreen = new GameObject(ObfuscatedStrings.GetString(1517081440));
        loadingScreen.AddComponent<GenericLoadingScreen>();
        Resources.Register(loadingScreen.name, loadingScreen);
    }

    // What the garage scene holds under its context besides the context itself: the brawl details view.
    static void LoadSceneObjects(GameObject context)
    {
        if (context.name == "EditorContext")
            new GameObject("BrawlDetails", typeof(UnityContext).Assembly.GetType("BrawlDetailsView")).transform.SetParent(context.transform);
    }

    // The tutorial scene is entered from the garage, which has loaded the player's robot: the host's server stand-in
    // serves an empty robot, and the client's own robot request loads it.
    static void LoadPreviousScene(string name)
    {
        if (name != "EditorContextTutorial")
            return;
        ExitGames.Client.Photon.GameServerStandIn.RegisterResponse(43, 0, new System.Collections.Generic.Dictionary<byte, object>
        {
            { 45, 1 }, { 49, new byte[4] }, { 51, 0 }, { 52, new int[0] }, { 56, new int[0] }, { 59, 0 }, { 60, false }
        }, null);
        new RelationRegistrar().Create<cvt, uint?>(null).Execute();
    }

    public static int RunScene(string[] names, int frames)
    {
        LoadSceneAssets();
        foreach (string name in names)
            LoadPreviousScene(name);
        var objects = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            Type type = FindBehaviour(names[i]);
            if (type == null)
            {
                Console.WriteLine("Host: no MonoBehaviour named " + names[i] + " is in the build");
                return 1;
            }
            Console.WriteLine("Host: loading " + names[i]);
            objects[i] = new GameObject(names[i]);
            LoadSceneObjects(objects[i]);
            objects[i].AddComponent(type);
        }
        for (int frame = 0; frame < frames; frame++)
        {
            EngineLoop.RunFrame();
        }
        Console.WriteLine("Host: ran " + frames + " frames");
        foreach (GameObject go in objects)
        {
            UnityEngine.Object.Destroy(go);
        }
        EngineLoop.RunFrame();
        Console.WriteLine("Host: destroyed the scene");
        return 0;
    }
}
