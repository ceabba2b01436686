using UnityEngine;

namespace Svelto.ECS
{
	public interface IEntityFactory
	{
		void BuildEntity(int ID, EntityDescriptor descriptor);
		void BuildEntity(GameObject holderObject);
	}
}
