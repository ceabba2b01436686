/*
 * Extension methods raise an Action or Action<T> by calling each subscribed handler in turn. Each
 * handler's exception is caught and logged, so one failing handler does not stop the rest.
 */
using System;

public static class SafeEvent 
{
	public static void SafeRaise<T>(this Action<T> evt, T arg )
	{
		// A null event, one with no subscribers, does nothing.
		if(evt != null)
		{
			// The invocation list is read once, so the loop goes over the handlers as they stood
			// at the moment of raising.
			Delegate[] handlers = evt.GetInvocationList();
			var handlerslength = handlers.Length;
			
			for(int i=0;i< handlerslength; ++i)
			{
				Action<T> nextHandler = (Action<T>)handlers[i];
				try
				{
					if(nextHandler != null)
					{
						nextHandler(arg);
					}
				}
				catch(Exception ex)
				{
					Utility.Console.LogException(ex);
				}
			}
		}
	}
	
	public static void SafeRaise(this Action evt )
	{
		if(evt != null)
		{
			var handlers = evt.GetInvocationList();
			var handlerslength = handlers.Length;
			
			for(int i=0;i< handlerslength; ++i)
			{
				Action nextHandler = (Action)handlers[i];
				try
				{
					if(nextHandler != null)
					{
						nextHandler();
					}
				}
				catch(Exception ex)
				{
					Utility.Console.LogException(ex);
				}
			}
		}
	}
}
