/*
 * Halves every PNG under Assets/Textures in the same way and overwrites the files, but scales the
 * loaded texture itself instead of a copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ResizeTextures : MonoBehaviour {

	List<string> texturePaths = new List<string>();

	IEnumerator Start () {
		GetFilesWithExtension (texturePaths, Application.dataPath + "/Textures", "*.png");
		// Files are handled in turn from a list built once in Start, so files added later are not
		// picked up.
		foreach (var path in texturePaths) {
			var www = new WWW("file:///" + path);
			yield return www;
			var texture = www.texture;
			TextureScale.Bilinear(texture, Mathf.RoundToInt(texture.width*0.5f), Mathf.RoundToInt(texture.height*0.5f));
			var bytes = texture.EncodeToPNG();
			www.Dispose();
			File.Delete(path);
			File.WriteAllBytes(path, bytes); 
		}
	}

	/// <summary>
	/// Recurses into every subfolder and appends matches in the order the file system returns them.
	/// </summary>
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
