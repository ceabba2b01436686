using System;
using System.Collections.Generic;
using Svelto.Command;
using Svelto.IoC;

internal sealed class PooledCommandBatchFactory : CommandBatchFactory
{
	readonly Dictionary<Type, ICommand> _pool = new Dictionary<Type, ICommand>();

	[Inject] internal IContainer Container { private get; set; }

	public T Build<T>() where T : class, ICommand, new()
	{
		ICommand command;
		if (_pool.TryGetValue(typeof(T), out command) == false)
		{
			command = Container.Inject(new T());
			_pool.Add(typeof(T), command);
		}

		return (T)command;
	}
}
