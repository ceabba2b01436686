/// <summary>
/// Pairs a label with a feature toggle; the constructor sets only those two fields.
/// </summary>
internal sealed class TaggedEntry
{
	public readonly string Label;
	public readonly FeatureToggle Payload;
	public readonly ImageData Metadata;
	public TaggedEntry(
		string label,
		FeatureToggle payload)
	{
		this.Label = label;
		this.Payload = payload;
	}
}
