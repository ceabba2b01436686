/*
 * Command that keeps the IndexMessage handed to Inject and, on Execute, passes its Index to the
 * injected GameEventHub's RaiseIndexChanged; Inject must come before Execute.
 */
using System;
using Svelto.Command;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;

internal sealed class DispatchCommand3 : ICommand, IInjectableCommand<IndexMessage> 
{
	private IndexMessage message;
	private GameEventHub gameEventHub;
	
	[Inject]
	public GameEventHub ActionService
	{
		private get { return gameEventHub;  }
		set { gameEventHub = value; }
	}
	
	public ICommand Inject(IndexMessage indexMessage)
	{
		message = indexMessage;
		return this;
	}
	
	public void Execute()
	{
		ActionService.RaiseIndexChanged(message.Index);
	}
}
