// Stand-in for PlayMaker's UIHint.
namespace HutongGames.PlayMaker
{
    public enum UIHint
    {
        None,
        TextArea,
        Behaviour,
        Script,
        Method,
        Coroutine,
        Animation,
        Tag,
        Layer,
        Description,
        Variable,
        FsmName,
        FsmEvent,
        FsmFloat,
        FsmInt,
        FsmBool,
        FsmString,
        FsmVector3,
        FsmGameObject,
        FsmColor,
        FsmMaterial,
        FsmTexture,
        FsmObject
    }
}
