using System;
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal sealed class CachedPlayerDataRequest : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<string, PlayerDataDependency>>, IServiceRequest2
{
    private IServiceAnswer<ReadOnlyDictionary<string, PlayerDataDependency>> answer;

    public void Execute()
    {
        if (!SessionCache.PlayerDependencies.isInitialized)
        {
            throw new Exception();
        }

        answer.succeed(SessionCache.PlayerDependencies);
    }

    public IServiceRequest SetAnswer(IServiceAnswer<ReadOnlyDictionary<string, PlayerDataDependency>> aAnswer)
    {
        answer = aAnswer;
        return this;
    }
}
