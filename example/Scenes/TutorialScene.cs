// The tutorial scene: entered from the garage, which has loaded the player's robot; its context starts the tutorial's root.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using static SceneObjects;

public static class TutorialScene
{
    public static void Load()
    {
        LoadPreviousScene();
        Root("EditorContextTutorial").AddComponent<EditorContextTutorial>();
    }

    // What the garage did before: the host's server stand-in serves an empty robot, and the client's own robot
    // request loads it.
    static void LoadPreviousScene()
    {
        GameServerStandIn.RegisterResponse(43, 0, new Dictionary<byte, object>
        {
            { 45, 1 }, { 49, new byte[4] }, { 51, 0 }, { 52, new int[0] }, { 56, new int[0] }, { 59, 0 }, { 60, false }
        }, null);
        new RelationRegistrar().Create<LoadMachineMovementRequest, uint?>(null).Execute();
    }
}
