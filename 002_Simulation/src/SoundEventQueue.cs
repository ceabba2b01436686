/*
 * Plays Fabric sound events one at a time. Enqueue plays an event immediately when the last
 * started event is no longer active, and queues it otherwise. Each Tick retries only the head of
 * the queue and drops it once it plays or has waited more than 30 seconds, so at most one queued
 * event leaves per tick.
 */
using System.Collections.Generic;

using UnityEngine;

internal sealed class SoundEventQueue : Svelto.Ticker.ITickable
{
	public void Tick(float a)
	{
		if (this.queueEvents.Count > 0)
		{
			SoundEventQueue.QueuedEvent item = this.queueEvents.Peek();
			if (this.playEvent(item.eventName) || item.IsExpired())
			{
				this.queueEvents.Dequeue();
			}
		}
	}

	public void Enqueue(string eventName)
	{
		bool flag = this.playEvent(eventName);
		if (!flag)
		{
			this.queueEvents.Enqueue(new SoundEventQueue.QueuedEvent(eventName));
		}
	}

	private bool playEvent(string eventName)
	{
		// Only the most recently started event is checked, so other active events do not block
		// playback.
		bool flag = this.currentPlayingEventName != null && Fabric.EventManager.Instance.IsEventActive(this.currentPlayingEventName, (GameObject)null);
		if (flag)
		{
			return false;
		}
		this.currentPlayingEventName = eventName;
		Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.PlaySound);
		return true;
	}

	private string currentPlayingEventName;

	private Queue<SoundEventQueue.QueuedEvent> queueEvents = new Queue<SoundEventQueue.QueuedEvent>();

	private struct QueuedEvent
	{
		public QueuedEvent(string eventIn)
		{
			this.eventName = eventIn;
			// The timestamp is taken when the event is queued, and IsExpired measures Unity's game
			// time against it.
			this.timeStamp = Time.time;
		}

		public bool IsExpired()
		{
			return Time.time - this.timeStamp > 30f;
		}

		public readonly string eventName;

		public readonly float timeStamp;
	}
}
