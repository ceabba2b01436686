/*
 * Service request that supplies the scene's RobotDragData. The first successful search stores it
 * in UiResourceCache, and later requests answer from that cache without searching the scene.
 * SetAnswer must be called before Execute, because every path uses _answer. A failed search logs
 * the message and reports the failure through the ServiceBehaviour.
 */
using System;
using Svelto.ServiceLayer;

internal sealed class RobotDragDataRequest : IServiceRequest, IAnswerOnComplete<RobotDragData>, IDragDataRequest
{
    IServiceAnswer<RobotDragData> _answer;
    readonly ServiceBehaviour _serviceBehaviour;

    public RobotDragDataRequest()
    {
        _serviceBehaviour = new ServiceBehaviour(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517059500));
    }

    public IServiceRequest SetAnswer(IServiceAnswer<RobotDragData> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        if (UiResourceCache.RobotDragSettings == null)
        {
            FindDragData();
        }
        else
        {
            _answer.succeed(UiResourceCache.RobotDragSettings);
        }
    }

    private void FindDragData()
    {
        // FindObjectOfType only finds active loaded objects. A miss leaves the cache null, so the
        // next Execute searches again.
        UiResourceCache.RobotDragSettings = UnityEngine.Object.FindObjectOfType(typeof(RobotDragData)) as RobotDragData;

        if (UiResourceCache.RobotDragSettings != null)
        {
            _answer.succeed(UiResourceCache.RobotDragSettings);
        }
        else
        {
            OnFailed(new Exception(ObfuscatedStrings.GetString(1517059474)));
        }
    }

    private void OnFailed(Exception exception)
    {
        Utility.Console.LogError(ObfuscatedStrings.GetString(1517059428) + exception.Message, true);
        _serviceBehaviour.Failed(exception, _answer, false);
    }
}
