using System;

internal interface ICubeStorage
{
    void AddObserver_OnValueChanged(Action<long> observer);
    void RemoveObserver_OnValueChanged(Action<long> observer);
    void AddObserver_PollRunOnce(Action<long> observer);
    void Load(Action<long> onLoaded);

    void Add(Action<long> observer) { AddObserver_OnValueChanged(observer); }
    void Remove(Action<long> observer) { RemoveObserver_OnValueChanged(observer); }
    void LoadShards(Action<long> onLoaded) { Load(onLoaded); }
}
