/*
 * Fans a pair of floats out to subscribed handlers. The delegate starts as a shared no-op, so
 * Broadcast needs no null check when there are no subscribers. AddHandler and RemoveHandler lock
 * on the instance, while Broadcast reads the current delegate without locking.
 */
using System;

internal sealed class FloatEventBroadcaster
{
  private Action<float, float> handlers;
  private static Action<float, float> emptyHandler;

  public FloatEventBroadcaster()
  {
    if (FloatEventBroadcaster.emptyHandler == null)
      FloatEventBroadcaster.emptyHandler = new Action<float, float>(FloatEventBroadcaster.DoNothing);
    this.handlers = FloatEventBroadcaster.emptyHandler;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void AddHandler(Action<float, float> a)
  {
    this.handlers += a;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void RemoveHandler(Action<float, float> a)
  {
    this.handlers -= a;
  }

  public void Broadcast(float a, float b)
  {
    this.handlers(a, b);
  }

  private static void DoNothing(float value1, float value2)
  {
  }
}
