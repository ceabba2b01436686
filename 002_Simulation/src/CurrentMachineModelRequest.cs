using System;
using Svelto.ServiceLayer;

internal sealed class CurrentMachineModelRequest : IServiceRequest, bx
{
	void IServiceRequest.Execute()
	{
		MachineConfig element;
		if (GameStaticState.HashKeys != null && GameStaticState.EntityLookup.TryGetValue(GameStaticState.HashKeys[0], out element) && element != null && element.Payload != null)
		{
			this._serviceAnswer.succeed(element.Payload);
		}
		else if (this._serviceAnswer.failed != null)
		{
			this._serviceAnswer.failed(new ServiceBehaviour(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126215)));
		}
	}

	public IServiceRequest SetAnswer(IServiceAnswer<byte[]> serviceAnswer)
	{
		this._serviceAnswer = serviceAnswer;
		return this;
	}

	private IServiceAnswer<byte[]> _serviceAnswer;
}
