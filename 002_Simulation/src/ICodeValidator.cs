using System;
using Svelto.ServiceLayer;

internal sealed class ICodeValidator
{
	public void ValidateCode(string code, Action<PromotionResult> onAccepted, Action onFailed)
	{
		ApplyPromoCodeRequest request = new ApplyPromoCodeRequest();
		request.Inject(code);
		request.SetAnswer(new ServiceAnswer<PromotionResult>(delegate(PromotionResult result)
		{
			if (result.GetWasSuccessful())
			{
				onAccepted(result);
			}
			else
			{
				ErrorReporter2.ShowError(new ErrorDialogData(string.Empty, result.GetResultCode().ToString()), result.GetMessage(), false);
				onFailed();
			}
		}, delegate(ServiceBehaviour behaviour)
		{
			ErrorReporter2.ShowError(behaviour);
			onFailed();
		}));
		request.Execute();
	}
}
