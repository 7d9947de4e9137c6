/*
 * Halves every PNG under Assets/Textures and its subfolders, overwriting each file in place, so
 * every run halves them again. Each file is loaded through a WWW file URL, copied into a new
 * texture, scaled with TextureScale.Bilinear and re-encoded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class RescalingProcess : MonoBehaviour {

	List<string> texturePaths = new List<string>();

	// Use this for initialization
	void Start () {
		StartCoroutine (Rescale());
	}

	IEnumerator Rescale()
	{
		print("### START RESCALING");
		GetFilesWithExtension (texturePaths, Application.dataPath + "/Textures", "*.png");
		yield return null;
		int count = 0;
		foreach (var path in texturePaths) {
			Debug.Log(count + ": " +path);
			var www = new WWW("file:///" + path);
			yield return www;
			Texture2D texture = new Texture2D(2, 2);
			www.LoadImageIntoTexture(texture);
			// RoundToInt rounds halves to even, so a 1025-pixel side and a 1023-pixel side both
			// become 512.
			TextureScale.Bilinear(texture, Mathf.RoundToInt(texture.width*0.5f), Mathf.RoundToInt(texture.height*0.5f));
			var bytes = texture.EncodeToPNG();
			Destroy(texture);
			www.Dispose();
			File.Delete(path);
			File.WriteAllBytes(path, bytes); 
			count ++;
		}
		print("### END RESCALING");
	}

	void GetFilesWithExtension(List<string> paths, string path, string extension)
	{
		var files = Directory.GetFiles(path, extension);
		foreach (var file in files) {
			paths.Add(file);
		}
		var directories = Directory.GetDirectories(path);
		foreach (var dir in directories) {
			GetFilesWithExtension(paths, dir, extension);
		}
	}
}
