sealed class ToggleState2
{
    internal readonly bool _isSlamming;
    internal readonly bool _isKicking;

    internal bool alub { get { return _isSlamming; } }
    internal bool aluc { get { return _isKicking; } }

    internal ToggleState2(bool isSlamming, bool isKicking)
    {
        _isSlamming = isSlamming;
        _isKicking = isKicking;
	}
}
