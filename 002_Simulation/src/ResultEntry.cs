/// <summary>
/// Immutable record of a title, a description, a rank and a FeatureToggle outcome, all fixed in the
/// constructor.
/// </summary>
internal sealed class ResultEntry
{
	public readonly string Title;

	public readonly string Description;

	public readonly int Rank;

	public readonly FeatureToggle Outcome;

	public ResultEntry(string title, string description, int rank, FeatureToggle outcome)
	{
		this.Title = title;
		this.Description = description;
		this.Rank = rank;
		this.Outcome = outcome;
	}
}
