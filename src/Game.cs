using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public enum GameState { EditCharacter, ZoomedInHead, ZoomedInBody, ZoomedInLeftArm, ZoomedInRightArm, ZoomedInLegs }

public enum MenuState { None, Top }

// Sits on the "GameState" object of the game scene and holds where the player is. The InputManager hands it the input on
// the character: while the whole character shows, a tap on a body part zooms the camera into it and a drag turns it;
// zoomed in, only the zoomed part (the head with its face parts, or both legs) gets the input.
public class Game : MonoBehaviour {

	public static GameState gameState = GameState.EditCharacter;
	public static MenuState menuState = MenuState.None;
	public static string editedBodyPart;

	public float zoomTime = 0.5f;
	public float zoomDistance = 1f;
	public float turnSpeed = 0.5f;

	private CharacterAnimation charAnim;
	private Vector3 cameraPosition;

	private Dictionary<string, GameState> stateForPart = new Dictionary<string, GameState>(){
		{"Head", GameState.ZoomedInHead},
		{"Body", GameState.ZoomedInBody},
		{"ArmL", GameState.ZoomedInLeftArm},
		{"ArmR", GameState.ZoomedInRightArm},
		{"LegL", GameState.ZoomedInLegs},
		{"LegR", GameState.ZoomedInLegs}
	};

	void Start () {
		MenuScene.activeScene = "InGame";
		charAnim = GameObject.Find("Character").GetComponent<CharacterAnimation>();
		cameraPosition = Camera.main.transform.position;
	}

	public void Tap (TFTapEvent touchEvent) {
		if(gameState != GameState.EditCharacter){
			if(IsZoomedPart(touchEvent.item)) touchEvent.item.SendMessage("Tap", touchEvent, SendMessageOptions.DontRequireReceiver);
		}else if(!charAnim.isZooming && touchEvent.item.GetComponent<LinePaint>() != null){
			editedBodyPart = PartOf(touchEvent.item);
			gameState = stateForPart[editedBodyPart];
			GameObject.Find(editedBodyPart).collider.enabled = true;
			StartCoroutine(Zoom(new Vector3(touchEvent.item.transform.position.x, touchEvent.item.transform.position.y, cameraPosition.z + zoomDistance)));
		}
	}

	public void Drag (TFDragEvent touchEvent) {
		if(gameState == GameState.EditCharacter){
			//a sideways drag turns the character about its vertical axis.
			if(touchEvent.gesture.Phase == ContinuousGesturePhase.Started) charAnim.PlayStartRotation();
			charAnim.transform.Rotate(0, -touchEvent.gesture.DeltaMove.x * turnSpeed, 0);
			if(touchEvent.gesture.Phase == ContinuousGesturePhase.Ended) charAnim.PlayRotationReaction();
		}else if(IsZoomedPart(touchEvent.item)){
			touchEvent.item.SendMessage("Drag", touchEvent, SendMessageOptions.DontRequireReceiver);
			//the stroke is done: the character leaves the pose it froze in and reacts to the painted part (a face part reacts itself).
			if(touchEvent.gesture.Phase == ContinuousGesturePhase.Ended){
				charAnim.ResumeAnimation();
				if(touchEvent.item.GetComponent<LinePaint>() != null) charAnim.PlayReaction(editedBodyPart);
			}
		}
	}

	// The back button: the character leaves its pose, the camera zooms out and the edited part is saved.
	public void ZoomOut () {
		if(gameState == GameState.EditCharacter || charAnim.isZooming) return;
		charAnim.ResumeAnimation();
		charAnim.StopCharacterPose(gameState);
		GameObject.Find("UI").GetComponent<SaveCharacter>().Save(gameState == GameState.ZoomedInLegs ? "Legs" : editedBodyPart);
		gameState = GameState.EditCharacter;
		StartCoroutine(Zoom(cameraPosition));
	}

	private IEnumerator Zoom (Vector3 cameraTo) {
		charAnim.ZoomStarted();
		HOTween.To(Camera.main.transform, zoomTime, new TweenParms().Prop("position", cameraTo).Ease(EaseType.EaseInOutSine));
		yield return new WaitForSeconds(zoomTime);
		charAnim.ZoomEnded();
		if(gameState != GameState.EditCharacter) charAnim.PlayCharacterPose();
	}

	private bool IsZoomedPart (GameObject item) {
		return stateForPart[PartOf(item)] == gameState;
	}

	//the body part is the name of the object, sans the string "Collider", as LinePaint takes it; the face parts lie on the head.
	private string PartOf (GameObject item) {
		return item.GetComponent<LinePaint>() != null ? item.name.Replace("Collider", "") : "Head";
	}
}
