/// <summary>
/// An observable of int values that adds no members to its base.
/// </summary>
internal sealed class IntObservable5 : Svelto.Observer.Observable<int> { }
