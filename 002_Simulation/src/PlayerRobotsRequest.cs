/*
 * Sends a map of player names to robot names as operation 36 and parses the reply's map of player
 * names to loadout byte arrays. Inject must run before the request is built, because it fills both
 * the name map and the local player's data. The reply and the payload cached in GameStaticState
 * are reconciled in both directions, so the local player ends up with an entry.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Authentication;
using Svelto.ServiceLayer;

sealed class PlayerRobotsRequest : ConnectionRequestBase<RobotDataResponse>, IServiceRequest, IServiceRequest<RobotDataRequest>, IAnswerOnComplete<RobotDataResponse>, IRobotRequest
{
      public PlayerRobotsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517129522), 3)
      {}

      #region Overrides of ConnectionRequestBase<RobotDataResponse>

      protected override byte GetOperationCode()
      {
            return 36;
      }

      /// <summary>
      /// Parameter 39 holds the loadouts. If the reply has an entry for the local player, its bytes
      /// replace the cached payload; otherwise the cached payload is written into the reply under
      /// the local name.
      /// </summary>
      protected override RobotDataResponse ParseResponse(OperationResponse operationResponse)
      {
            var data = ((Dictionary<byte, object>)operationResponse.Parameters)[(byte)39] as IDictionary<string, byte[]>;

            if (data.ContainsKey(_localPlayerData.PlayerName))
            {
                  Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517129456));
                  GameStaticState.EntityLookup[GameStaticState.HashKeys[0]].Payload = data[_localPlayerData.PlayerName];
            }
            else
            {
                  data[_localPlayerData.PlayerName] = GameStaticState.EntityLookup[GameStaticState.HashKeys[0]].Payload;
            }
            return new RobotDataResponse() { LoadoutDictionary = data};
      }

      protected override OperationRequest BuildOperationRequest()
      {
            OperationRequest request = new OperationRequest();
            request.OperationCode = GetOperationCode();

            // The copy leaves the injected map intact. When a payload is already cached, the entry
            // keyed by the current user name is left out of parameter 38.
            Dictionary<string, string> dictionary = new Dictionary<string, string>(_robotDictionaryWithoutEmptyMiscLoadouts);
            if (GameStaticState.EntityLookup[GameStaticState.HashKeys[0]].Payload != null)
                  dictionary.Remove(User.Instance().Username);
           
            request.Parameters = new Dictionary<byte, object>() { {(byte)38, dictionary} };
            return request;                
      }

      #endregion
      /// <summary>
      /// Rebuilds the name map from scratch on every call. A later player with the same PlayerName
      /// overwrites an earlier one.
      /// </summary>
      public void Inject(RobotDataRequest command)
      {
            _robotDictionaryWithoutEmptyMiscLoadouts = new Dictionary<string, string>();
            foreach (var playerData in command.playersData)
            {
                  string key = playerData.Value.PlayerName;
                  _robotDictionaryWithoutEmptyMiscLoadouts[key] = playerData.Value.RobotName;
            }
         
            // The local player's data is looked up under the user name in upper case.
            _localPlayerData = command.playersData[User.Instance().Username.ToUpper()];
      }

      Dictionary<string, string> _robotDictionaryWithoutEmptyMiscLoadouts;

      PlayerDataDependency _localPlayerData;
}
