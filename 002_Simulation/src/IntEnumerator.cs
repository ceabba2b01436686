/// <summary>
/// Refreshable service tag exposing a TValue through GetValue, marked SpecialName.
/// </summary>
internal interface IntEnumerator<TValue> : IServiceTag, IRefreshable
{
    [System.Runtime.CompilerServices.SpecialName]
    TValue GetValue();
}
