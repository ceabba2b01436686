/*
 * Answers a control-settings service request with the Controls of the machine config stored under
 * the first hash key, sending them to the answer given through SetAnswer.
 */
using System;
using Svelto.ServiceLayer;

internal sealed class ControlSettingsRequest : IServiceRequest, IAnswerOnComplete<ControlSettings>, IChangeControlSettings, mf
{
	void IServiceRequest.Execute()
	{
		IServiceAnswer<ControlSettings> serviceAnswer = this._serviceAnswer;
		MachineConfig element;
		// Throws instead of answering when no answer was set or when the lookup has no non-null
		// config for the first key.
		if (serviceAnswer != null && GameStaticState.EntityLookup.TryGetValue(GameStaticState.HashKeys[0], out element) && element != null)
		{
			serviceAnswer.succeed(element.Controls);
		}
		else
		{
			throw new Exception(ObfuscatedStrings.GetString(1517126215));
		}
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ControlSettings> serviceAnswer)
	{
		this._serviceAnswer = serviceAnswer;
		return this;
	}

	private IServiceAnswer<ControlSettings> _serviceAnswer;
}
