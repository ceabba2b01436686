internal interface ICloakClockComponent
{
	void SetToInvisibleDuration(float duration);

	void SetToVisibleDuration(float duration);
}
