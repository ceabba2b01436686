internal interface IRadiusProvider
{
	float GetRadiusMultiplier();
}
