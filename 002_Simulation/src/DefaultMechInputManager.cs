internal sealed class DefaultMechInputManager : MechInputManager
{
}
