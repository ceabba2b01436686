// The tutorial scene: the test mode's battle scene, entered from the garage with the robots the lobby named
// (BattleSceneRoots.Load), whose context starts the tutorial's root.
public static class TutorialScene
{
    public static void Load()
    {
        BattleScene.Load("EditorContextTutorial", typeof(EditorContextTutorial));
    }
}
