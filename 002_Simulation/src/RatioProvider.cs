using Svelto.Ticker;
using UnityEngine;

internal abstract class RatioProvider : AltimeterTracker
{
	protected abstract float Ratio();

	public void __n2bc95fc779c14bcf1ae0e4c3(Rigidbody rigidbody, ITicker ticker)
	{
		Initialize(rigidbody, Ratio(), ticker);
	}
}
