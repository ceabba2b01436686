/*
 * Keeps a bounded history of bus messages and forwards each one to at most one observer.
 * GetInstance lazily creates a shared log on a freshly built bus. The constructor registers with
 * that registry, so received messages flow through OnMessageReceived into Record. The observer is
 * held by weak reference, so once it has been collected it stops receiving messages.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class MessageLog : IMessageListener
{
	private static MessageLog instance;

	private readonly IMessageRegistry registry;
	private WeakReference<IMessageListener> observer;

	private readonly Queue<MessageBase> messages = new Queue<MessageBase>();

	public MessageLog(IMessageRegistry messageRegistry)
	{
		registry = messageRegistry;
		registry.RegisterListener(this);
	}

	public static MessageLog GetInstance()
	{
		if (instance == null)
			instance = new MessageLog(new MessageBusFactory().Build());

		return instance;
	}

	public void Record(MessageBase message)
	{
		messages.Enqueue(message);
		// The cap is checked after adding, so the queue holds at most 199 messages: at 199, the
		// next enqueue makes 200 and the oldest is dropped.
		if (messages.Count >= 200) messages.Dequeue();

		if (observer != null)
		{
			IMessageListener listener = observer.Target;
			if (listener != null)
				listener.OnMessageReceived(message, this);
		}
	}

	public void Unregister()
	{
		if (registry != null)
		{
			registry.UnregisterListener(this);
		}
	}

	public List<MessageBase> GetMessages()
	{
		// Returns a copy in arrival order, oldest first, so callers cannot change the stored
		// history.
		return new List<MessageBase>(messages);
	}

	public void OnMessageReceived(MessageBase message, object sender)
	{
		Record(message);
	}

	public void ReleaseListener(IMessageListener listener)
	{
		// The observer is cleared even when the given listener does not match; the warning is the
		// only sign of the mismatch.
		if (observer == null || observer.Target != listener)
		{
			Utility.Console.LogWarning(CBSTags.ANALYTICS + "Observer NOT REMOVED as expected.");
		}

		observer = null;
	}

	public void SetListener(IMessageListener listener)
	{
		observer = new WeakReference<IMessageListener>(listener);
	}
}
