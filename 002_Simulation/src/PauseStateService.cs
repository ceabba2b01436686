internal interface PauseStateService
{
	void SetPaused(bool isPaused);

}
