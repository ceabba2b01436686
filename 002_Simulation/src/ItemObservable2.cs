/// <summary>
/// Observable that carries an ItemDescriptor to its observers and adds no members.
/// </summary>
internal sealed class ItemObservable2 : Svelto.Observer.Observable<ItemDescriptor>
{
}
