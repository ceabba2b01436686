using Svelto.Observer;

internal sealed class IntraNamespaceContext : Observable<int>
{
}
