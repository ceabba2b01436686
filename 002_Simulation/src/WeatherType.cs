/// <summary>
/// Weather kinds, plus an internal enum naming the size, alpha and maximum-particle settings.
/// </summary>
public enum WeatherType
{
	none,
	snow
}

internal enum typeUpdater
{
	Size,
	Alpha,
	MaxParticles
}
