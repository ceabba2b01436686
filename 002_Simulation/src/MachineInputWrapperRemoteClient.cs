internal sealed class MachineInputWrapperRemoteClient : MachineInputWrapper, ICharacterInputListener
{
    void ICharacterInputListener.HandleCharacterInput(CharacterInputArgs input)
    {
    }
}
