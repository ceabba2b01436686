using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

/// <summary>
/// Command that receives ActionData through Inject and, on Execute, has the injected
/// PingBroadcaster broadcast a ping built from three of that data's fields.
/// </summary>
internal sealed class PlayerActionCommand : ICommand, IInjectableCommand, IInjectableCommand<object> {
 private ActionData actionData;
 private PingBroadcaster pingBroadcaster;
 private NameRegistry nameRegistry;

 public PlayerActionCommand()
 {
 }

 [Inject]
 private PingBroadcaster PingBroadcaster
 {
  get {
   return this.pingBroadcaster;
  }
  set {
   this.pingBroadcaster = value;
  }
 }

 [Inject]
 private NameRegistry NameRegistry
 {
  get {
   return this.nameRegistry;
  }
  set {
   this.nameRegistry = value;
  }
 }

 public ICommand Inject(object data)
 {
  // The as-cast yields null for anything other than an ActionData, so Inject must be given an
  // ActionData before Execute runs.
  this.actionData = data as ActionData;
  return this;
 }

 public void Execute()
 {
  this.PingBroadcaster.BroadcastPing(this.actionData.wqy, this.actionData.wqx, this.actionData.wqv);
 }
}
