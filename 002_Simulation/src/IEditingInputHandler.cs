internal interface IEditingInputHandler
{
	void HandleEditingInput(EditingInputState input);
}
