/*
 * Sends a server operation carrying a cube id, and on building the result adds that id to the
 * shared GameStaticState.UnlockedTags set. Inject must run before the request is built, because
 * CreateOperationRequest sends the stored id under parameter key 7 and BuildResult records the
 * same id. The result is a public FriendListResponse whose members are a case-insensitive copy of
 * every unlocked tag so far.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;


    sealed class PlayerNameRequest3 : ArrayRequestBase<FriendListResponse>, IServiceRequest<string>, FriendStatusRequest
    {
        public PlayerNameRequest3() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517075279), 0)
        {
        }

        protected override byte GetOperationCode()
        {
            return 9;
        }

        public void Inject(string cubeID)
        {
            m_cubeId = cubeID;
        }

        protected override OperationRequest BuildOperationRequest()
        {
            OperationRequest opRequest = new OperationRequest();

            opRequest.OperationCode = GetOperationCode();

            Dictionary<byte, object> operationParameters = new Dictionary<byte, object>
            {
                {7, m_cubeId},
            };
            opRequest.Parameters = operationParameters;

            return opRequest;
        }

        protected override FriendListResponse ParseResponse(OperationResponse operationResponse)
        {
            // The id is recorded without reading operationResponse.
            GameStaticState.UnlockedTags.Add(m_cubeId);

            var response = new FriendListResponse
            {
                IsPublic = true,
                Name = null,
                Members = new HashSet<string>(GameStaticState.UnlockedTags, System.StringComparer.InvariantCultureIgnoreCase),
            };

            return response;
        }

        private string m_cubeId;
    }
