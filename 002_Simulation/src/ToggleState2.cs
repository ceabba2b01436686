/// <summary>
/// Holds two readonly flags, slamming and kicking, set at construction.
/// </summary>
sealed class ToggleState2
{
    internal readonly bool _isSlamming;
    internal readonly bool _isKicking;

    internal ToggleState2(bool isSlamming, bool isKicking)
    {
        _isSlamming = isSlamming;
        _isKicking = isKicking;
	}
}
