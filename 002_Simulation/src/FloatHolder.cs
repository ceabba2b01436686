/// <summary>
/// Wraps a single float value in a struct.
/// </summary>
internal struct FloatHolder
{
	public float Value;

	public FloatHolder(float angle)
	{
		this.Value = angle;
	}
}
