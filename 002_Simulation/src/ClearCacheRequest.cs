/*
 * Service request that resets UiResourceCache.SlotIndexMap to a new empty dictionary and deletes
 * the file at the path from DataPathHelper.BuildUserTag if that file exists. It then answers the
 * caller.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

sealed class ClearCacheRequest : IServiceRequest, IAnswerOnComplete, bje
{
    private IServiceAnswer answer;

    private ServiceBehaviour serviceBehaviour;

    public ClearCacheRequest()
    {
        serviceBehaviour = new ServiceBehaviour("Remote Skin Update-Service", "Remote Skin Update-10396");
    }

    public IServiceRequest SetAnswer(IServiceAnswer serviceAnswer)
    {
        answer = serviceAnswer;

        return this;
    }

    public void Execute()
    {
        // The map is replaced just before the Count check, so the check sees an empty map and the
        // file deletion step runs on each Execute.
        UiResourceCache.SlotIndexMap = new Dictionary<UniqueSlotIdentifier, uint>();

        if (UiResourceCache.SlotIndexMap.Count == 0)
        {
            string saveFileName = DataPathHelper.BuildUserTag();

            if (System.IO.File.Exists(saveFileName))
            {
                System.IO.File.Delete(saveFileName);
            }
        }

        // Only one callback fires. succeed fires when it is set; failed, with the behaviour built
        // in the constructor, fires only when succeed is missing. With no answer set, nothing is
        // reported.
        if(answer != null && answer.succeed != null) {
            answer.succeed();
            return;
        } else if(answer != null && answer.failed != null) {
            answer.failed(serviceBehaviour);

            return;
        }
    }
}
