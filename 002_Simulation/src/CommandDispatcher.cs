/*
 * Maps keys of any type to lists of commands, and runs a key's commands on Dispatch. Commands for
 * a key run from the last added to the first.
 */
using System.Collections.Generic;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.DataStructures;

sealed class CommandDispatcher : ConnectionDispatcher
{
	public CommandDispatcher()
	{
	}

	public void Add<T>(T key, ICommand command)
	{
		AddCommand<T, ICommand>(key, command, _commands);
	}

	public void Remove<T>(T key, ICommand command)
	{
		RemoveCommand<T, ICommand>(key, command, _commands);
	}

	public void Dispatch<T>(T key)
	{
		FasterList<ICommand> commands;
		if (_commands.TryGetValue(key, out commands))
		{
			for (int i = commands.Count - 1; i >= 0; i--)
			{
				commands[i].Execute();
			}
		}
	}

	/// <summary>
	/// IInjectableCommand&lt;object&gt; commands get args[0], so at least one argument is needed
	/// for them. IMultiInjectableCommand commands get the whole array. Every command is executed
	/// either way.
	/// </summary>
	public void Dispatch<T>(T key, params object[] args)
	{
		FasterList<ICommand> commands;
		if (_commands.TryGetValue(key, out commands))
		{
			for (int i = commands.Count - 1; i >= 0; i--)
			{
				ICommand command = commands[i];
				if (command is IInjectableCommand<object>)
				{
					(command as IInjectableCommand<object>).Inject(args[0]);
				}
				else if (command is IMultiInjectableCommand)
				{
					(command as IMultiInjectableCommand).Inject(args);
				}
				command.Execute();
			}
		}
	}

	/// <summary>
	/// Drops a key once its list is empty, so Dispatch's TryGetValue no longer finds it.
	/// </summary>
	void RemoveCommand<T, C>(T key, C command, Dictionary<object, FasterList<C>> map)
	{
		if (map.ContainsKey(key))
		{
			map[key].UnorderredRemove(command);
			if (map[key].Count == 0)
			{
				map.Remove(key);
			}
		}
	}

	/// <summary>
	/// Duplicates are not checked, so a command added twice under one key runs twice.
	/// </summary>
	void AddCommand<T, C>(T key, C command, Dictionary<object, FasterList<C>> map)
	{
		FasterList<C> commands;
		if (!map.TryGetValue(key, out commands))
		{
			commands = new FasterList<C>();
			map.Add(key, commands);
		}
		commands.Add(command);
	}

	Dictionary<object, FasterList<ICommand>> _commands = new Dictionary<object, FasterList<ICommand>>();
}
