/*
 * Base for parsed requests sent at priority 1 on channel 0; Execute posts a BusMessage wrapping
 * the request to the global event hub instead of running it.
 */
using Svelto.ServiceLayer;

internal abstract class ArrayRequestBase<T> : ParsedRequestBase<T>
{
	public ArrayRequestBase(string requestName, string errorText, int options) : base(requestName, errorText, options)
	{
		ServiceBehaviour serviceBehaviour = base.serviceBehaviour;
		// Installs an empty handler as the alternative behaviour under a looked-up key, so that
		// path does nothing.
		serviceBehaviour.SetAlternativeBehaviour(delegate()
		{
		}, ObfuscatedStrings.GetString(1517074627));
	}

	protected override short Priority()
	{
		return 1;
	}

	protected override byte GetChannel()
	{
		return 0;
	}

	public override void Execute()
	{
		GlobalEventHub.Instance().Register(new BusMessage(this));
	}
}
