/*
 * Sends the player's surrender vote over the network. Inject stores the bool and returns the
 * command for chaining, and Execute wraps the vote in a BoolSerializable and dispatches it as
 * SurrenderVoteCast.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

internal sealed class SurrenderVoteCommand : ICommand, IInjectableCommand<bool>
{
	public SurrenderVoteCommand()
	{
	}

	[Inject]
	internal IEventDispatcher EventDispatcher
	{
		private get
		{
			return this.eventDispatcher;
		}
		set
		{
			this.eventDispatcher = value;
		}
	}

	public ICommand Inject(bool vote)
	{
		this.vote = vote;
		return this;
	}

	public void Execute()
	{
		BoolSerializable value = new BoolSerializable(this.vote);
		this.EventDispatcher.SendEvent(NetworkEvent.SurrenderVoteCast, value);
	}

	private IEventDispatcher eventDispatcher;

	private bool vote;
}
