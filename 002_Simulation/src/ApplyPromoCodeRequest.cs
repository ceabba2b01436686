using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class ApplyPromoCodeRequest : ServiceRequestBase<PromotionResult>, IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<PromotionResult>
{
	private string _code;

	public ApplyPromoCodeRequest() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0)
	{
	}

	public void Inject(string code)
	{
		_code = code;
	}

	protected override byte GetOperationCode()
	{
		return (byte)WebServicesOperationCode.ApplyPromoCode;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters[(byte)WebServicesParameterCode.PromoCode] = _code;
		return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
	}

	protected override PromotionResult ParseResponse(OperationResponse response)
	{
		Dictionary<byte, object> parameters = response.Parameters;
		PromotionResultCode resultCode = (PromotionResultCode)Convert.ToInt32(parameters[(byte)WebServicesParameterCode.PromotionResultCode]);
		object value;
		PromotionResult result = new PromotionResult();
		result.SetResultCode(resultCode);
		result.SetWasSuccessful(resultCode == PromotionResultCode.Success);
		result.SetMessage(response.DebugMessage);
		if (parameters.TryGetValue((byte)WebServicesParameterCode.PromotionDetail, out value))
		{
			result.SetDetail(value as string);
		}
		return result;
	}
}
