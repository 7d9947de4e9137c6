using UnityEngine;
using System.Collections;

// Sits on the "UI" object of the game scene.
public class UserInteraction : MonoBehaviour {

	public GameObject[] buttons = new GameObject[0];
	public UIAtlas[] delayedAtlases = new UIAtlas[0];
	public string[] delayedAtlasPaths = new string[0];
	public Color colorModifier;
	public GameObject faceStampsMenu;
	public int maxFaceparts = 20;

	public IEnumerator HideAllButtons(bool hide, float delay) {
		yield return new WaitForSeconds(delay);
		foreach(GameObject button in buttons){
			button.SetActive(!hide);
		}
	}

	// The atlases that the box's slide-in does not need are loaded once it is on screen.
	public void LoadDelayedAtlases() {
		for(int i = 0; i < delayedAtlases.Length; ++i){
			delayedAtlases[i].replacement = Resources.Load(delayedAtlasPaths[i], typeof(UIAtlas)) as UIAtlas;
		}
	}

	public void SetColorFromPaletteA(Color color) {
		foreach(LinePaint linePaint in FindObjectsOfType<LinePaint>()){
			linePaint.color = color;
		}
	}

	// No more face parts can be picked once the face holds the most it may.
	public void CheckMaxFaceparts() {
		faceStampsMenu.SetActive(FaceStamps.faceStamps.Count < maxFaceparts);
	}
}
