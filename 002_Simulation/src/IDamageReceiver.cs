using System;

internal interface IDamageReceiver
{
    event Action<float> updatedValue;

    void SubscribeTurnChanged(Action<float> listener);

    void AddScore(uint score);
}
