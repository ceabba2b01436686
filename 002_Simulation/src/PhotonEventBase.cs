/*
 * Base for events identified by a SinglePlayerEventCode. Code casts that code through byte, so it
 * always yields 0 to 255.
 */
using SinglePlayerServiceLayer.Photon;

internal abstract class PhotonEventBase
{
	protected PhotonEventBase()
	{
	}

	public abstract SinglePlayerEventCode GetEventCode();

	[global::System.Runtime.CompilerServices.SpecialName]
	public int Code()
	{
		return (int)((byte)this.GetEventCode());
	}
}
