internal static class AtlasConstants
{
	const int IndexTextureWidth = 224;

	const int TransformTextureWidth = 32;

	public static int GetFaceCount()
	{
		return (int)CubeFace.Other;
	}

	public static int hry()
	{
		return (int)CubeFace.Other + 1;
	}

	public static int hrz()
	{
		return IndexTextureWidth / TransformTextureWidth;
	}
}
