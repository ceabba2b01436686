/*
 * Holds the result of a premium purchase: the remaining premium time and whether premium is for
 * life. Both are set in the constructor and are read-only from outside.
 */
using System;

public class PremiumPurchaseResponse
{
    private TimeSpan _timeLeft;
    private bool _hasPremiumForLife;

    public PremiumPurchaseResponse(TimeSpan timeLeft, bool hasPremiumForLife)
    {
        this._timeLeft = timeLeft;
        this._hasPremiumForLife = hasPremiumForLife;
    }

    public TimeSpan timeLeft { get { return _timeLeft; } private set { _timeLeft = value; } }
    public bool hasPremiumForLife { get { return _hasPremiumForLife; } private set { _hasPremiumForLife = value; } }
}
