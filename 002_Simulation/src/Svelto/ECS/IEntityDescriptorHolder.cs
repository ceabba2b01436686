namespace Svelto.ECS
{
	public interface IEntityDescriptorHolder
	{
		EntityDescriptor BuildDescriptorType(params object[] implementors);
	}
}
