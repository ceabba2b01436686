using System;

internal interface ICubeStorage
{
    void AddObserver_OnValueChanged(Action<long> observer);
    void RemoveObserver_OnValueChanged(Action<long> observer);
    void AddObserver_PollRunOnce(Action<long> observer);
    void Load(Action<long> onLoaded);
}
