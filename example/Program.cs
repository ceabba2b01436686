// The host's part: loads each scene named on the command line (the scene files are in Scenes/), runs the stand-in
// engine's player loop for some frames, destroys the scenes, and runs the library's example.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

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

    static bool IsScene(string name)
    {
        return name == "EditorContext" || name == ServiceLoadingFlow.LOBBY_SCENE_NAME || name == "EditorContextTutorial"
            || name == LoginScene.Name || name == TestScene.Name || FindBehaviour(name) != null;
    }

    // The scenes by name: the garage (by its context's name, or the lobby's name that the client loads), the tutorial,
    // the login, a battle by the name of its root; any other script by its name is loaded on an object of its own.
    static void LoadScene(string name)
    {
        if (name == "EditorContext" || name == ServiceLoadingFlow.LOBBY_SCENE_NAME)
            GarageScene.Load();
        else if (name == "EditorContextTutorial")
            TutorialScene.Load();
        else if (name == LoginScene.Name)
            LoginScene.Load();
        else if (name == TestScene.Name)
            TestScene.Load();
        else if (FindBehaviour(name) is Type type && type.IsGenericType)
            BattleScene.Load(name, type);
        else if (FindBehaviour(name) != null)
            SceneObjects.Root(name).AddComponent(FindBehaviour(name));
        else
            Debug.LogError("Host: no scene named " + name);
    }

    // What the host sets before any scene loads: the working folder (the client writes files there), the engine's
    // scene loading, and the prefabs the client builds by name.
    public static void StartHost()
    {
        string folder = Path.Combine(Path.GetTempPath(), "SimulationHost");
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        SceneManager.sceneLoader = LoadScene;
        if (!SceneObjects.PrefabsRegistered)
        {
            GarageScene.RegisterPrefabs();
            BattleScene.RegisterPrefabs();
            CubeAssets.RegisterPrefabs();
        }
    }

    public static int RunScene(string[] names, int frames)
    {
        StartHost();
        foreach (string name in names)
        {
            if (!IsScene(name))
            {
                Console.WriteLine("Host: no MonoBehaviour named " + name + " is in the build");
                return 1;
            }
        }
        foreach (string name in names)
        {
            Console.WriteLine("Host: loading " + name);
            LoadScene(name);
        }
        for (int frame = 0; frame < frames; frame++)
        {
            EngineLoop.RunFrame();
        }
        Console.WriteLine("Host: ran " + frames + " frames");
        foreach (GameObject go in SceneObjects.Roots)
        {
            UnityEngine.Object.Destroy(go);
        }
        SceneObjects.Roots.Clear();
        EngineLoop.RunFrame();
        Console.WriteLine("Host: destroyed the scene");
        return 0;
    }
}
