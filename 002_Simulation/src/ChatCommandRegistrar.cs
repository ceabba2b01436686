/*
 * Registers five chat commands once its dependencies are injected and removes them when the
 * framework is destroyed. Every handler returns true, even when it only shows a status message.
 * The join and add handlers split their argument into a name and an optional second part and
 * validate it before calling the channel service. Add, list and error handling run asynchronously
 * through service requests whose answers call back into this class.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class ChatCommandRegistrar : IWaitForFrameworkDestruction, IInjectionListener
{
	[Inject] internal ChatCommandHandler CommandRegistry { private get; set; }
	[Inject] internal SocialChatBase ChatOutput { private get; set; }
	[Inject] internal ChatChannelManager ClanService { private get; set; }
	[Inject] internal ServiceDispatcher ServiceRequests { private get; set; }

	/// <summary>
	/// Join names are compared to these entries ignoring case; a match stops the join with a status
	/// message.
	/// </summary>
	readonly string[] BLACKLIST = new[]
	{
		ObfuscatedStrings.GetString(1517072885),
		ObfuscatedStrings.GetString(1517072879),
		ObfuscatedStrings.GetString(1517072866),
		ObfuscatedStrings.GetString(1517072853)
	};

	public ChatCommandRegistrar()
	{
	}

	public void OnDependenciesInjected() //Assigns the chat command
	{
		// Join handler: the checks run in order (blacklist, pattern, length), and the first
		// failure shows a localized status and ends the command.
		CommandRegistry.Register(ObfuscatedStrings.GetString(1517072841), ChatCommandHandler.ChatCommand.CommandPriority.Online, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517072830)), delegate(string a)
		{
			string _n0, _te1;
			ChatCommandHandler.SplitCommand(a, out _n0, out _te1);
			foreach (string _s2 in BLACKLIST)
				if (_n0.Equals(_s2, StringComparison.InvariantCultureIgnoreCase))
				{
					ChatOutput.ShowStatus(Localization.Get(ObfuscatedStrings.GetString(1517072649)));
					return true;
				}
			if (!Regex.IsMatch(_n0, ObfuscatedStrings.GetString(1517062388)))
			{
				ChatOutput.ShowStatus(Localization.Get(ObfuscatedStrings.GetString(1517072622)));
				return true;
			}
			// A 17-character name is rejected; exactly 16 passes.
			if (_n0.Length > 16)
			{
				ChatOutput.ShowStatus(Localization.Get(ObfuscatedStrings.GetString(1517072591)));
				return true;
			}

			// A blank second part becomes null so JoinChannel receives none; a non-blank one must
			// match the same pattern as the name.
			if (NameValidator.IsNullOrWhiteSpace(_te1))
			{
				_te1 = null;
			}
			else if (!Regex.IsMatch(_te1, ObfuscatedStrings.GetString(1517062388)))
			{
				ChatOutput.ShowStatus(Localization.Get(ObfuscatedStrings.GetString(1517072563)));
				return true;
			}

			// The channel is made current and announced only in the callback, once the join has
			// completed.
			ClanService.JoinChannel(_n0, _te1, delegate(JoinedChatChannel b)
			{
				ChatOutput.SetCurrentChannel(b);
				ChatOutput.ShowChannelMessage(Localization.Get(ObfuscatedStrings.GetString(1517072447)), b.GetName(), b.GetColourKey());
			});

			return true;
		}, 1, 2);

		CommandRegistry.Register(ObfuscatedStrings.GetString(1517072802), ChatCommandHandler.ChatCommand.CommandPriority.Online, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517072789)), OnAddChannelCommand, 1, 2);

		CommandRegistry.Register(ObfuscatedStrings.GetString(1517072767), ChatCommandHandler.ChatCommand.CommandPriority.Online, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517072755)), OnRemoveChannelCommand, 1, int.MaxValue);

		// List handler: the service answer goes to OnChannelListReceived and any failure goes to
		// OnServiceError.
		CommandRegistry.Register(ObfuscatedStrings.GetString(1517072726), ChatCommandHandler.ChatCommand.CommandPriority.Online, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517072713)), delegate(string a)
		{
			((IServiceRequestFactory)ServiceRequests).Create<IStringArrayResponse>().SetAnswer(new ServiceAnswer<string[]>(OnChannelListReceived, OnServiceError)).Execute();
			return true;
		}, 0, 0);

		CommandRegistry.Register(ObfuscatedStrings.GetString(1517072691), ChatCommandHandler.ChatCommand.CommandPriority.Online, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517072678)), delegate(string a)
		{
			// Needs a clan channel first; without a secondary channel the handler throws instead
			// of reporting a status.
			if (ChatOutput.GetClanChannel() == null)
			{
				ChatOutput.ShowStatus(Localization.Get(ObfuscatedStrings.GetString(1517072424)));
				return true;
			}

			if (!ChatOutput.HasSecondaryChannel())
			{
				throw new Exception(ObfuscatedStrings.GetString(1517072400));
			}
			// Empty text selects the saved channel instead of sending; otherwise the text goes to
			// the service's current channel.
			if (NameValidator.IsNullOrWhiteSpace(a))
			{
				ChatOutput.SelectSavedChannel();
				return true;
			}
			ChatOutput.SendMessage(a, null, ClanService.GetCurrentChannel());
			return true;
		}, 0, int.MaxValue);
	}

	public void OnFrameworkDestroyed()
	{
		// Removes the same five keys registered in OnDependenciesInjected, so each Register has a
		// matching removal.
		CommandRegistry.Unregister(ObfuscatedStrings.GetString(1517072841));
		CommandRegistry.Unregister(ObfuscatedStrings.GetString(1517072802));
		CommandRegistry.Unregister(ObfuscatedStrings.GetString(1517072767));
		CommandRegistry.Unregister(ObfuscatedStrings.GetString(1517072726));
		CommandRegistry.Unregister(ObfuscatedStrings.GetString(1517072691));
	}

	bool OnAddChannelCommand(string message)
	{
		// The delegate below captures name and tag; HandleSuccess runs when the service answers,
		// after this method has returned.
		string name, tag;
		ChatCommandHandler.SplitCommand(message, out name, out tag);

		// A blank tag is passed on as null.
		if (NameValidator.IsNullOrWhiteSpace(tag))
			tag = null;

		((IServiceRequestFactory)ServiceRequests).Create<IStringArrayResponse>().SetAnswer(new ServiceAnswer<string[]>(delegate(string[] a)
		{
			HandleSuccess(a, name, tag);
		}, OnServiceError)).Execute();

		return true;
	}

	/// <summary>
	/// If any returned record equals the name ignoring case (ordinal), the channel is ensured as
	/// Public and the given tag is dropped; otherwise it is ensured as Custom with the tag. Records
	/// ["Lobby"] and name "lobby" give Public.
	/// </summary>
	void HandleSuccess(string[] records, string name, string tag)
	{
		foreach (string other in records)
		{
			if (other.Equals(name, StringComparison.OrdinalIgnoreCase))
			{
				ChatOutput.EnsureChannel(name, ChatColourKey.Public, null);
				return;
			}
		}
		ChatOutput.EnsureChannel(name, ChatColourKey.Custom, tag);
	}

	/// <summary>
	/// The whole message is used as the channel name. Unknown names, and channels whose colour key
	/// is neither Custom nor Public, get a status message and are kept.
	/// </summary>
	bool OnRemoveChannelCommand(string message)
	{
		ChatChannel _i0 = ClanService.FindChannelByName(message);
		if (_i0 == null)
		{
			ChatOutput.ShowStatus(Localization.Get(ObfuscatedStrings.GetString(1517072528)));
			return true;
		}

		if (_i0.GetColourKey() != ChatColourKey.Custom && _i0.GetColourKey() != ChatColourKey.Public)
		{
			ChatOutput.ShowStatus(Localization.Get(ObfuscatedStrings.GetString(1517072506)));
			return true;
		}
		ChatOutput.RemoveChannel(message, _i0.GetColourKey());
		return true;
	}

	void OnServiceError(ServiceBehaviour behaviour)
	{
		ErrorReporter2.ShowError(behaviour);
	}

	void OnChannelListReceived(string[] channels)
	{
		StringBuilder _i0 = new StringBuilder();
		_i0.Append(Localization.Get(ObfuscatedStrings.GetString(1517072479)));
		_i0.Append('\n');
		// The names are joined with the separator after the header line; an empty array shows only
		// the header and a newline.
		_i0.Append(string.Join(ObfuscatedStrings.GetString(1517071747), channels));
		ChatOutput.ShowStatus(_i0.ToString());
	}
}
