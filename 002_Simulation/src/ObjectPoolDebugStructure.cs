public struct ObjectPoolDebugStructure<T>
{
	public T key;
	public int count;

	public ObjectPoolDebugStructure(T key, int count)
	{
		this.key = key;
		this.count = count;
	}
}
