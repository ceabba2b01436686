using System;

internal interface IDamageReceiver
{
    event Action<float> updatedValue;

    void SubscribeTurnChanged(Action<float> listener);

    void AddCurrency(uint amount);

    void AddScore(uint score);
}
