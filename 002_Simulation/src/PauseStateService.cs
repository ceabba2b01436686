internal interface PauseStateService
{
	void SetPaused(bool isPaused);

	void Lock(bool isPaused)
	{
		SetPaused(isPaused);
	}

	void __n94017886a568f2541f74d0ef(bool isPaused)
	{
		SetPaused(isPaused);
	}
}
