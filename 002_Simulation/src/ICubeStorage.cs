using System;

internal interface ICubeStorage
{
    void AddObserver_OnValueChanged(Action<long> observer);
    void RemoveObserver_OnValueChanged(Action<long> observer);
    void AddObserver_PollRunOnce(Action<long> observer);
    void Load(Action<long> onLoaded);

    void Add(Action<long> observer) { AddObserver_OnValueChanged(observer); }
    void Remove(Action<long> observer) { RemoveObserver_OnValueChanged(observer); }
    void __n1d0c0b05a880e97fd919356c(Action<long> observer) { AddObserver_PollRunOnce(observer); }
    void LoadShards(Action<long> onLoaded) { Load(onLoaded); }
    void __n754f5c0a7c97806aa636329d(Action<long> onLoaded) { Load(onLoaded); }
}
