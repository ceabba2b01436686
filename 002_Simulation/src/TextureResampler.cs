/*
 * Resizes one texture's pixels into another. For each target pixel, it averages the source pixels
 * under a box the size of one target pixel. The results go to mip level 0 of the target, and Apply
 * then uploads them.
 */
using UnityEngine;

internal sealed class TextureResampler
{
	public TextureResampler()
	{
		
	}
	public static void Resample(Texture2D target, Texture2D source)
	{
		Color[] sourcePixels = source.GetPixels(0);
		Vector2 sourceSize = new Vector2((float)source.width, (float)source.height);
		float targetWidth = (float)target.width;
		float targetHeight = (float)target.height;
		int pixelCount = (int)targetWidth * (int)targetHeight;
		Color[] result = new Color[pixelCount];
		// Source pixels per target pixel on each axis; scaling 4x4 down to 2x2 gives 2 by 2.
		Vector2 footprint = new Vector2(sourceSize.x / targetWidth, sourceSize.y / targetHeight);
		Vector2 samplePoint = default(Vector2);
		for (int i = 0; i < pixelCount; i++)
		{
			float column = (float)i % targetWidth;
			float row = Mathf.Floor((float)i / targetWidth);
			samplePoint.x = column / targetWidth * sourceSize.x;
			samplePoint.y = row / targetHeight * sourceSize.y;
			// The box is clamped to the source edges. Scaling 4x4 to 2x2, target pixel 1 samples
			// at x 2, y 0, so x runs from 1 to 2 and y covers only 0, averaging two pixels. Target
			// pixel 0 averages just one.
			int minX = (int)Mathf.Max(Mathf.Floor(samplePoint.x - footprint.x * 0.5f), 0f);
			int maxX = (int)Mathf.Min(Mathf.Ceil(samplePoint.x + footprint.x * 0.5f), sourceSize.x);
			int minY = (int)Mathf.Max(Mathf.Floor(samplePoint.y - footprint.y * 0.5f), 0f);
			int maxY = (int)Mathf.Min(Mathf.Ceil(samplePoint.y + footprint.y * 0.5f), sourceSize.y);
			Color sum = default(Color);
			float count = 0f;
			for (int y = minY; y < maxY; y++)
			{
				for (int x = minX; x < maxX; x++)
				{
					// Row-major index into the flattened source pixel array.
					sum += sourcePixels[(int)((float)y * sourceSize.x + (float)x)];
					count++;
				}
			}
			result[i] = sum / count;
		}
		target.SetPixels(result);
		target.Apply();
	}
}
