/*
 * Looks up the scene's MapBasedAudioEvents object. If it is found, its GameStart string goes to
 * the success callback. If not, the failure callback, when set, receives a ServiceBehaviour
 * carrying an exception.
 */
using System;
using Simulation;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class MapStartRequest : IAnswerOnComplete<string>, IServiceRequest, IMapStartRequest
{
    private IServiceAnswer<string> _answer;

    public void Execute()
    {
        var mapAudio = GameObject.FindObjectOfType<MapBasedAudioEvents>();

        if (mapAudio == null)
        {
            if (_answer != null && _answer.failed != null)
            {
                ServiceBehaviour serviceBehaviour = new ServiceBehaviour(
                    ObfuscatedStrings.GetString(1517058688),
                    ObfuscatedStrings.GetString(1517058668));

                serviceBehaviour.exceptionThrown = new Exception(ObfuscatedStrings.GetString(1517058646));
                _answer.failed(serviceBehaviour);
            }
        }
        else
        {
            // Requires SetAnswer with a success handler before Execute whenever the object exists.
            _answer.succeed(mapAudio.GameStart);
        }
    }

    public IServiceRequest SetAnswer(IServiceAnswer<string> answer)
    {
        _answer = answer;

        return this;
    }
}
