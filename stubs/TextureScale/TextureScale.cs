// Stands in for TextureScale, the texture resizer: Bilinear resamples a Texture2D's pixels in place.
using System;
using UnityEngine;

public class TextureScale
{
	/// <summary>
	/// Runs on one thread; the real TextureScale splits rows across worker threads.
	/// </summary>
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] src = tex.GetPixels();
		int w = tex.width, h = tex.height;
		var dst = new Color[newWidth * newHeight];
		for (int y = 0; y < newHeight; y++)
		{
			float fy = Mathf.Clamp((y + 0.5f) * h / newHeight - 0.5f, 0f, h - 1);
			int y0 = (int)fy, y1 = Math.Min(y0 + 1, h - 1);
			for (int x = 0; x < newWidth; x++)
			{
				float fx = Mathf.Clamp((x + 0.5f) * w / newWidth - 0.5f, 0f, w - 1);
				int x0 = (int)fx, x1 = Math.Min(x0 + 1, w - 1);
				Color bottom = Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], fx - x0);
				Color top = Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], fx - x0);
				dst[y * newWidth + x] = Color.Lerp(bottom, top, fy - y0);
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}
}
