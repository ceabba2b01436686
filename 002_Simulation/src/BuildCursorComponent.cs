using Svelto.ES.Legacy;

internal sealed class BuildCursorComponent : IComponent
{
}
