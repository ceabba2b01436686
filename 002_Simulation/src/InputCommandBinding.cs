/*
 * Binds a chat command to a search. Once dependencies are injected, the command is registered with
 * a handler that builds and runs a SearchCommand with the typed text, and it is unregistered when
 * the framework is destroyed.
 */
using System;
using Svelto.Context;
using Svelto.IoC;

internal sealed class InputCommandBinding : IWaitForFrameworkDestruction, IInjectionListener
{
	private ChatCommandHandler commandRegistry;

	private CommandBuilder serviceBuilder;

	[Inject]
	internal ChatCommandHandler CommandRegistry
	{
		private get
		{
			return this.commandRegistry;
		}
		set
		{
			this.commandRegistry = value;
		}
	}

	[Inject]
	internal CommandBuilder ServiceBuilder
	{
		private get
		{
			return this.serviceBuilder;
		}
		set
		{
			this.serviceBuilder = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.CommandRegistry.Register(ObfuscatedStrings.GetString(1517038339), ChatCommandHandler.ChatCommand.CommandPriority.Normal, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517038317)), new Func<string, bool>(this.ExecuteSearch), 1, 2147483647);
	}

	public void OnFrameworkDestroyed()
	{
		// Unregisters under the same looked-up name used at registration.
		this.CommandRegistry.Unregister(ObfuscatedStrings.GetString(1517038339));
	}

	private bool ExecuteSearch(string query)
	{
		// Null or empty text returns false without building a command; any other text is sent as
		// the search data, and the method returns true.
		if (query != null && query != string.Empty)
		{
			this.ServiceBuilder.Build<SearchCommand>().SetData(query).Execute();
			return true;
		}
		return false;
	}
}
