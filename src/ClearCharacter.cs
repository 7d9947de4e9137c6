using UnityEngine;

// Sits on the "UI" object. Empties the character in the box for the next one.
public class ClearCharacter : MonoBehaviour {

	private string[] parts = new string[]{"Head", "Body", "ArmL", "ArmR", "LegL", "LegR"};

	public void Clear () {
		// Remove the placed face parts
		foreach(GameObject facePart in FaceStamps.faceStamps){
			Destroy(facePart);
		}
		FaceStamps.faceStamps.Clear();
		GetComponent<UserInteraction>().CheckMaxFaceparts();

		// Paint every part white again
		foreach(string part in parts){
			Texture2D paint = GameObject.Find(part).renderer.material.GetTexture("_MainTex") as Texture2D;
			Color[] white = new Color[paint.width * paint.height];
			for(int i = 0; i < white.Length; ++i){
				white[i] = Color.white;
			}
			paint.SetPixels(0, 0, paint.width, paint.height, white);
			paint.Apply(false, false);
		}

		// New empty stamp textures
		FindObjectOfType<SetupCharacterTextures>().CreateRenderTextures();
	}
}
