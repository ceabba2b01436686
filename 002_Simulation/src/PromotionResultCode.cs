/// <summary>
/// Outcomes of applying a promotion, with Success at 0 and failure reasons after it.
/// </summary>
public enum PromotionResultCode
{
	Success,
	InvalidBundleId,
	InvalidPromotionId,
	Expired,
	NotStarted,
	AlreadyAwarded,
	Consumed,
	BundleIdAlreadyAwarded
}
