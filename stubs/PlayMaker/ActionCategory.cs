// Stand-in for PlayMaker's ActionCategory.
namespace HutongGames.PlayMaker
{
    public enum ActionCategory
    {
        Animation,
        Application,
        Audio,
        Camera,
        Character,
        Color,
        Common,
        Debug,
        Device,
        Effects,
        Events,
        GameObject,
        GUI,
        Input,
        Level,
        Logic,
        Material,
        Math,
        Physics,
        Renderer,
        ScriptControl,
        StateMachine,
        String,
        Time,
        Transform,
        Vector3
    }
}
