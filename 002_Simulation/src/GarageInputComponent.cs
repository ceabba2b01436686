using Svelto.ES.Legacy;

internal sealed class GarageInputComponent : IComponent
{
}
