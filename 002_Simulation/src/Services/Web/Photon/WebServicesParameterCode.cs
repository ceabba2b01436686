namespace Services.Web.Photon
{
	public enum WebServicesParameterCode : byte
	{
		ResetTutorialRobotRequestResult = 48,
		PromoCode,
		PromotionResultCode,
		PromotionDetail
	}
}
