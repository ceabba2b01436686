internal interface ajc
{
	float avgCeilingHeightModifier { get; }
}
