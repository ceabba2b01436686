internal enum PromptState
{
	Idle,
	Pending,
	Shown
}
