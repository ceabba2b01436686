using System;

namespace Svelto.ES.Legacy
{
	public interface IEngine
	{
		Type[] AcceptedComponents();

		void Add(IComponent component);

		void Remove(IComponent component);
	}
}
