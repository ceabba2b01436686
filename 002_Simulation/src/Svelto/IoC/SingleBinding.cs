using System;

namespace Svelto.IoC
{
	sealed class SingleBinding : IBinding
	{
		public SingleBinding(Container container, Type providedType)
		{
			_container = container;
			_providedType = providedType;
		}

		public SingleBinding(Container container, object instance)
		{
			_container = container;
			_instance = instance;
		}

		public object GetInstance()
		{
			if (_instance == null)
				_instance = _container.BuildSingle(_providedType);
			else
				_container.InjectOnce(_instance);

			return _instance;
		}

		readonly Container _container;
		readonly Type _providedType;
		object _instance;
	}
}
