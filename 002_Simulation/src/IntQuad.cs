/*
 * Mutable integer rectangle; Clone builds a new one through the constructor, whose argument order
 * is x, y, width, height.
 */
using System;

sealed class IntQuad : ICloneable
{
	public int X;
	public int Width;
	public int Y;
	public int Height;

	public IntQuad(int x, int y, int width, int height)
	{
		X = x;
		Width = width;
		Height = height;
		Y = y;
	}

	public object Clone()
	{
		return new IntQuad(X, Y, Width, Height);
	}
}
