namespace Svelto.ECS
{
	public interface IEntityFactory
	{
		void BuildEntity(int ID, EntityDescriptor descriptor);
	}
}
