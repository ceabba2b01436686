public static class Murmur3
{
	public static uint MurmurHash3_x86_32(byte[] data, uint length, uint seed)
	{
		const uint c1 = 0xcc9e2d51;
		const uint c2 = 0x1b873593;

		uint hash = seed;
		int blocks = (int)(length / 4);

		for (int i = 0; i < blocks; i++)
		{
			int offset = i * 4;
			uint k = (uint)(data[offset] | data[offset + 1] << 8 | data[offset + 2] << 16 | data[offset + 3] << 24);

			k *= c1;
			k = Rotate(k, 15);
			k *= c2;

			hash ^= k;
			hash = Rotate(hash, 13);
			hash = hash * 5 + 0xe6546b64;
		}

		int tail = blocks * 4;
		uint k1 = 0;
		switch (length & 3)
		{
		case 3:
			k1 ^= (uint)data[tail + 2] << 16;
			goto case 2;
		case 2:
			k1 ^= (uint)data[tail + 1] << 8;
			goto case 1;
		case 1:
			k1 ^= data[tail];
			k1 *= c1;
			k1 = Rotate(k1, 15);
			k1 *= c2;
			hash ^= k1;
			break;
		}

		hash ^= length;
		hash ^= hash >> 16;
		hash *= 0x85ebca6b;
		hash ^= hash >> 13;
		hash *= 0xc2b2ae35;
		hash ^= hash >> 16;

		return hash;
	}

	static uint Rotate(uint x, int r)
	{
		return (x << r) | (x >> (32 - r));
	}
}
