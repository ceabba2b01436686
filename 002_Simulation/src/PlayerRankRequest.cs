/*
 * Lobby request with operation code 57 and no parameters that gets two uint values, named reward
 * id and purchase id, and caches them in GameStaticState. Once both are cached, Execute answers
 * from the cache and does not send the request again. ParseResponse fills that cache from the
 * first server reply.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using LobbyServiceLayer.Photon;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class PlayerRankRequest : ConnectionRequestBase<uint[]>, IServiceRequest, IAnswerOnComplete<uint[]>, PlayerLevelRequest
{
    private uint rewardId;

    private uint purchaseId;

    public PlayerRankRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517129598), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 57;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
        return new OperationRequest
        {
            Parameters = dictionary,
            OperationCode = this.GetOperationCode()
        };
    }

    public override void Execute()
    {
        // The request goes to the server unless both cached values are present; if only one is
        // cached it is still sent.
        if (GameStaticState.PendingRewardId == null || GameStaticState.PendingPurchaseId == null)
        {
            base.Execute();
        }
        else if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
        {
            this.GetAnswer().succeed(new uint[]
            {
            GameStaticState.PendingRewardId.Value,
            GameStaticState.PendingPurchaseId.Value
            });
        }
    }

    protected override uint[] ParseResponse(OperationResponse a)
    {
        // Response parameter 1 must be a string-keyed dictionary; Convert.ToUInt32 throws for a
        // negative or too-large value.
        Dictionary<string, object> dictionary = (Dictionary<string, object>)((Dictionary<byte, object>)a.Parameters)[1];
        this.rewardId = Convert.ToUInt32(dictionary[ObfuscatedStrings.GetString(1517129563)]);
        this.purchaseId = Convert.ToUInt32(dictionary[ObfuscatedStrings.GetString(1517129533)]);
        // Storing these means later Execute calls skip the server.
        GameStaticState.PendingRewardId = this.rewardId;
        GameStaticState.PendingPurchaseId = this.purchaseId;
        return new uint[]
        {
        this.rewardId,
        this.purchaseId
        };
    }
}
