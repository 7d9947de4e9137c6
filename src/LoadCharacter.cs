/*
 * Rebuilds a saved character at scene start. Face parts are recreated from PlayerPrefs entries,
 * then each of six body parts has its paint texture and stamp render texture refilled from files
 * in the user's personal folder. Face parts load at once; the textures load in two coroutines per
 * part, which finish in later frames in no fixed order. A missing file is skipped, leaving that
 * texture unchanged.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LoadCharacter : MonoBehaviour {
	private UserInteraction userInteraction;

	void Start () {
		userInteraction = GameObject.Find("UI").GetComponent<UserInteraction>();
		LoadFaceParts();

		LoadTextures("Head");
		LoadTextures("Body");
		LoadTextures("ArmL");
		LoadTextures("ArmR");
		LoadTextures("LegL");
		LoadTextures("LegR");
	}
	void LoadFaceParts(){
		// With no saved count this reads 0, so no face parts are created.
		int numFaceparts = PlayerPrefs.GetInt("num_faceparts");
		for (int i = 0; i < numFaceparts; i++)
		{
			string partName = PlayerPrefs.GetString("facepart"+i+"_name");
			Vector3 partPos = PlayerPrefsX.GetVector3("facepart"+i+"_pos");
			bool partFlipX = PlayerPrefsX.GetBool("facepart"+i+"_flipX");

			string path = "Prefabs/"+partName;
			GameObject facePart = Instantiate(Resources.Load(path)) as GameObject;
			// The instance takes the bare prefab name, which is the name SaveFaceParts stores and
			// this loop loads by.
			facePart.name = partName;
			facePart.transform.parent = GameObject.Find("head_JNT").transform;
			facePart.transform.localRotation = Quaternion.identity;
			facePart.transform.localPosition = partPos;
			facePart.GetComponent<FaceStampPaint>().flipX = partFlipX;
			facePart.GetComponent<FaceStampPaint>().currentCollider = GameObject.Find("Head").collider; 
			facePart.GetComponent<FaceStampPaint>().currentLayer = GameObject.Find("Head").layer;
			// The head collider is on only while Setup and CreateMesh run, and is turned off again
			// afterwards.
			facePart.GetComponent<FaceStampPaint>().currentCollider.enabled = true;
			facePart.GetComponent<FaceStampPaint>().Setup(); 
			facePart.GetComponent<FaceStampPaint>().CreateMesh();
			facePart.GetComponent<FaceStampPaint>().currentCollider.enabled = false;
			
			// List order sets draw order in FaceStamps, so the first loaded part gets render queue
			// 3010, the next 3020.
			FaceStamps.faceStamps.Add(facePart);
			userInteraction.CheckMaxFaceparts();
		}            
	}
	void LoadTextures(string part){
		StartCoroutine(LoadStampsTexture(part));
		StartCoroutine(LoadPaintTexture(part));
	}

	IEnumerator LoadPaintTexture(string part){
		string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		path = path+"/"+part+"_paint.png";
		if(Application.platform == RuntimePlatform.WindowsWebPlayer){
			path = path.Replace("/"+part, "\\"+part);
		}
		if(File.Exists(path))
		{
			WWW www = new WWW("file://"+path);
			yield return www;
			GameObject.Find(part).renderer.material.SetTexture("_MainTex", www.texture);
			www.Dispose();
		}
	}

	IEnumerator LoadStampsTexture(string part){
		RenderTexture rt = (RenderTexture)GameObject.Find(part).renderer.material.GetTexture("_Current");
		string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		path = path+"/"+part+"_stamps.lzf";
		if(Application.platform == RuntimePlatform.WindowsWebPlayer){
			path = path.Replace("/"+part, "\\"+part);
		}
		if(File.Exists(path))
		{
			WWW www = new WWW("file://"+path);
			yield return www;
			// The file holds LZF-compressed PNG bytes, as written by SaveStampsTexture.
			var decompressed = CLZF2.Decompress(www.bytes);
	
			int texWidth = 1024;
			if(part == "Head" || part == "Body"){
				texWidth = texWidth * 2;
			}
			Texture2D tempTexture = new Texture2D(texWidth,texWidth, TextureFormat.ARGB32, false);
			tempTexture.LoadImage(decompressed);
			// Blit scales into the render texture, which can differ in size from tempTexture.
			Graphics.Blit(tempTexture, rt);
			www.Dispose();
		}
	}
}
