/*
 * Serves cached clan info as a service request. Call SetAnswer before Execute: Execute reports to
 * the stored answer. It throws if the session cache is not initialised, and otherwise passes the
 * cached dictionary to succeed.
 */
using System;
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal sealed class ClanInfoRequest7 : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo>>, IClanInfoRequest
{
    private IServiceAnswer<ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo>> answer;

    public void Execute()
    {
        if (!SessionCache.GetClanInfos().isInitialized)
        {
            throw new Exception(ObfuscatedStrings.GetString(1517088410));
        }

        answer.succeed(SessionCache.GetClanInfos());
    }

    public IServiceRequest SetAnswer(IServiceAnswer<ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo>> aAnswer)
    {
        answer = aAnswer;
        return this;
    }
}
