internal interface ICharacterInputListener
{
	void HandleCharacterInput(CharacterInputArgs input);
}
