using System;
using PlayMaker;

internal interface IPlayMakerRegistrar
{
    void RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> register);
}
