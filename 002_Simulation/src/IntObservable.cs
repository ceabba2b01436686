/// <summary>
/// Observable of int values, with all behaviour from the Svelto base.
/// </summary>
internal sealed class IntObservable : Svelto.Observer.Observable<int>
{
}
