internal interface ByteBuffer
{
	int Count();

	void Clear();

	void ReadAt(int index, out byte b);

	void WriteAt(int index, ref byte b);
}
