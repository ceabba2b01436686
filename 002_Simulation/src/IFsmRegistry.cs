internal interface IFsmRegistry
{
    void Register(PlayMakerFSM fsm, PlayMaker.PlayMakerFSMConfig config);

    void Unregister(PlayMakerFSM fsm);

    void setBoolVariableValue(string variableName, bool value);
}
