internal interface ITimeSource
{
	float GetTime();

	void SetTime(float time);
}
