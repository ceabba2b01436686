/// <summary>
/// Observer bound to the GenericObservable passed to its constructor, adding no behaviour of its
/// own.
/// </summary>
internal sealed class TargetObserver : Svelto.Observer.Observer
{
  public TargetObserver(GenericObservable a) : base(a)
  {
  }
}
