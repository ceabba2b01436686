/// <summary>
/// Tuning values with defaults: scale and multiplier 1, volume 0, count 0 and a fixed seed.
/// </summary>
internal sealed class WeaponTuning
{
	public WeaponTuning()
	{
	}

	public uint seed = 3950293873u;

	public int count;

	public float scale = 1f;

	public float multiplier = 1f;

	public float volume = 0f;
}
