using UnityEngine;
using System.Collections;
using System.IO;
using System.Threading;


public class SaveCharacter : MonoBehaviour {

	string pathStamps;
	Color32[] tex;
	Thread t1;

	public void Start () {
	}

	public void Update () {
	}
	public void Save(string part){
		Debug.Log("Save!");
		if(part == "Head"){
			SaveFaceParts();
		}
		if(part == "Legs"){
			SaveTextures("LegL");
			SaveTextures("LegR");
		}else{
			SaveTextures(part);
		}
	}
	
	void SaveFaceParts(){
		PlayerPrefs.SetInt("num_faceparts",FaceStamps.faceStamps.Count);
		
		string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		path = path+"/Char_Faceparts.txt";
		File.Delete(path);
		File.AppendAllText(path, "character = ScriptableObject.CreateInstance<StartCharactersClass>();\n");
		File.AppendAllText(path, "character.numParts = " + FaceStamps.faceStamps.Count+";\n");
		File.AppendAllText(path, "character.partNames = new string[character.numParts];\n");
		File.AppendAllText(path, "character.partPos = new Vector3[character.numParts];\n");
		File.AppendAllText(path, "character.partFlipX = new bool[character.numParts];\n");
		
		for (int i = 0; i < FaceStamps.faceStamps.Count; i++)
		{
			GameObject facePart = FaceStamps.faceStamps[i] as GameObject;
			PlayerPrefs.SetString("facepart"+i+"_name",facePart.name);
			PlayerPrefsX.SetVector3("facepart"+i+"_pos",facePart.transform.localPosition);
			PlayerPrefsX.SetBool("facepart"+i+"_flipX",facePart.GetComponent<FaceStampPaint>().flipX);
			File.AppendAllText(path, "character.partNames["+i+"] = \""+facePart.name+"\";\n");
			File.AppendAllText(path, "character.partPos["+i+"] = new Vector3("+facePart.transform.localPosition.x+"f, "+facePart.transform.localPosition.y+"f, "+facePart.transform.localPosition.z+"f);\n");
			File.AppendAllText(path, "character.partFlipX["+i+"] = "+facePart.GetComponent<FaceStampPaint>().flipX.ToString().ToLower()+";\n");
		}
		File.AppendAllText(path, "characters.Add(character);\n");
	}

	void SaveTextures(string part){
		SavePaintTexture(part); //save the paint texture
		StartCoroutine(SaveStampsTexture(part)); //save the stamps texture at the end of the frame
	}

	void SavePaintTexture(string part){
		//encode the character textures to png bytes and save them to the filesystem.
		Texture2D paint = (Texture2D)GameObject.Find(part).renderer.material.GetTexture("_MainTex");
		byte[] bytes = paint.EncodeToPNG();
		string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		path = path+"/"+part+"_paint.png";
		File.WriteAllBytes(path, bytes);
	}
	
	IEnumerator SaveStampsTexture(string part){ 
		yield return new WaitForEndOfFrame(); //wait for the end of the frame so we don't copy garbage data
		RenderTexture rt = (RenderTexture)GameObject.Find(part).renderer.material.GetTexture("_Current");
		RenderTexture.active = rt; //set that renderTexture active and we can grab the pixels from the texture.
		//then we create the new texture to copy the pixels into
		Texture2D texture = new Texture2D (rt.width, rt.height, TextureFormat.ARGB32, false);
		texture.ReadPixels(new Rect( 0, 0, rt.width, rt.height ), 0, 0 );
		texture.Apply();
		tex = texture.GetPixels32(); //save to array
		RenderTexture.active = null;
		byte[] bytes = texture.EncodeToPNG(); //encode in the main thread.
		Destroy(texture);
		pathStamps = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); 
		pathStamps = pathStamps+"/"+part+"_stamps.lzf";
		File.WriteAllBytes(pathStamps, CLZF2.Compress(bytes));
	}
	
	void WriteFileStamps(){
		//convert the colours to a byte array.
		byte[] bytes = new byte[tex.Length*4];
		for (int i = 0; i < tex.Length; i++)
		{
			bytes[i * 4]	 = tex[i].a;
			bytes[i * 4 + 1] = tex[i].r;
			bytes[i * 4 + 2] = tex[i].g;
			bytes[i * 4 + 3] = tex[i].b;
		}
		//compress our bytes.
		var compressed = CLZF2.Compress(bytes);
		//write this file to our data store.
		File.WriteAllBytes(pathStamps, compressed);
		t1.Abort();
	}
}
