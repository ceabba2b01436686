/*
 * Sends operation 83 with no parameters. The reply's parameter 8 is converted with
 * Convert.ToUInt32 and returned as a one-element array; a value outside the uint range makes
 * Convert throw OverflowException.
 */
using System;
using ExitGames.Client.Photon;

internal sealed class GetUserIdsRequest : ConnectionRequestBase<uint[]>, IUserIdsRequest
	{
		public GetUserIdsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517130599), 3) { }

		protected override byte GetOperationCode() { return 83; }

        protected override OperationRequest BuildOperationRequest() { return new OperationRequest { OperationCode = GetOperationCode() }; }

        protected override uint[] ParseResponse(OperationResponse response)
        {
			var ping = Convert.ToUInt32(response.Parameters[(byte)8]);
            uint[] queue = new uint[] { ping };

            return queue;
        }
	};
