/*
 * Data store contract for a GUI component: callers pack a value of type T and unpack one by naming
 * T.
 */
namespace Robocraft.GUI
{
	public interface IGenericComponentDataContainer
	{
		T UnpackData<T>();

		void PackData<T>(T data);
	}
}
