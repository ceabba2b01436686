using Svelto.ES.Legacy;

internal sealed class ModeSelector : IComponent
{
}
