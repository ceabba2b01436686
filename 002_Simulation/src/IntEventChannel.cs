/// <summary>
/// An Observable of int values that adds nothing to its base class.
/// </summary>
internal sealed class IntEventChannel : Svelto.Observer.Observable<int> {
    public IntEventChannel() {
    }
}
