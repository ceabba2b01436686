using System;

internal interface ITutorialNodeRegistrar
{
    void RegisterNodes(Action<Action<PlayMakerCommandContext>, Type> register);
}
