using Svelto.ECS;

internal sealed class AddClockEngineNodeType : NodeWithID
{
	public ICloakClockComponent clock;
}
