internal static class EmptyArray<T>
{
	public static readonly T[] aizm = new T[0];
}
