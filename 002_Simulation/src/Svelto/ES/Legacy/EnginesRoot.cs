using System;
using Svelto.DataStructures;

namespace Svelto.ES.Legacy
{
	public sealed class EnginesRoot : IEnginesRoot
	{
		public void AddEngine(IEngine engine)
		{
			if (_engines.Contains(engine))
				return;

			_engines.Add(engine);

			IComponent[] components = _components.ToArray();
			for (int i = 0; i < components.Length; i++)
			{
				if (Accepts(engine, components[i]))
					engine.Add(components[i]);
			}
		}

		public void AddComponent(IComponent component)
		{
			if (component == null || _components.Contains(component))
				return;

			_components.Add(component);

			IEngine[] engines = _engines.ToArray();
			for (int i = 0; i < engines.Length; i++)
			{
				if (Accepts(engines[i], component))
					engines[i].Add(component);
			}
		}

		public void RemoveComponent(IComponent component)
		{
			if (component == null || _components.Remove(component) == false)
				return;

			IEngine[] engines = _engines.ToArray();
			for (int i = 0; i < engines.Length; i++)
			{
				if (Accepts(engines[i], component))
					engines[i].Remove(component);
			}
		}

		static bool Accepts(IEngine engine, IComponent component)
		{
			Type[] acceptedComponents = engine.AcceptedComponents();
			if (acceptedComponents == null)
				return false;

			for (int i = 0; i < acceptedComponents.Length; i++)
			{
				if (acceptedComponents[i].IsInstanceOfType(component))
					return true;
			}

			return false;
		}

		readonly FasterList<IEngine> _engines = new FasterList<IEngine>();
		readonly FasterList<IComponent> _components = new FasterList<IComponent>();
	}
}
