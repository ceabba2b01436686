/// <summary>
/// Subclasses Svelto's Observable with no added members, giving this observable a distinct type.
/// </summary>
internal sealed class GameEventObservable : Svelto.Observer.Observable
{
}
