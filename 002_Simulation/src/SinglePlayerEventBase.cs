/*
 * Event base whose numeric code is the SinglePlayerEventCode narrowed through byte.
 */
using SinglePlayerServiceLayer.Photon;

internal abstract class SinglePlayerEventBase<T0, T1>
{
	public abstract SinglePlayerEventCode GetEventCode();

	protected SinglePlayerEventBase()
	{
	}

	public int GetEventCodeValue()
	{
		return (byte)this.GetEventCode();
	}
}
