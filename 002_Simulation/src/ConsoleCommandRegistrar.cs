/*
 * Adds a chat command once dependencies are injected and removes it when the framework is
 * destroyed. Running the command builds a ForwardStringCommand carrying a string-table text and
 * reports success.
 */
using Svelto.Context;
using Svelto.IoC;

internal sealed class ConsoleCommandRegistrar : IWaitForFrameworkDestruction, IInjectionListener {
 private ChatCommandHandler chatCommandHandler;
 private CommandBuilder commandBuilder;

 public ConsoleCommandRegistrar()
 {
 }

 [Inject]
 internal ChatCommandHandler Console
 {
  private get {
   return this.chatCommandHandler;
  }
  set {
   this.chatCommandHandler = value;
  }
 }

 [Inject]
 internal CommandBuilder CommandFactory
 {
  private get {
   return this.commandBuilder;
  }
  set {
   this.commandBuilder = value;
  }
 }

 public void OnDependenciesInjected()
 {
  // Console and CommandFactory must both be injected before this runs. The same key string is
  // passed to Unregister on teardown, so the two calls must stay in step.
  this.Console.Register(ObfuscatedStrings.GetString(1517038339), ChatCommandHandler.ChatCommand.CommandPriority.Normal, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517038317)), new System.Func<string, bool>(this.OnCommand), 0, int.MaxValue);
 }

 public void OnFrameworkDestroyed()
 {
  this.Console.Unregister(ObfuscatedStrings.GetString(1517038339));
 }

 private bool OnCommand(string arguments)
 {
  this.CommandFactory.Build<ForwardStringCommand>().WithText(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517050666))).Execute();
  // Returns true whatever the arguments are, and the argument string is never read.
  return true;
 }
}
