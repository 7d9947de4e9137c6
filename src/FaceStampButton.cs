using UnityEngine;

// Sits on each face-part button of the face-part menu. A drag out of the button while the head is zoomed in makes the
// button's face part (the prefab "Prefabs/<prefabName>") and hands it the rest of the drag through the game.
public class FaceStampButton : MonoBehaviour {

	public string prefabName;
	private GameObject stamp;

	public void Drag (TFDragEvent touchEvent) {
		if(touchEvent.gesture.Phase == ContinuousGesturePhase.Started && Game.gameState == GameState.ZoomedInHead){
			stamp = Instantiate(Resources.Load("Prefabs/" + prefabName)) as GameObject;
			stamp.name = prefabName;
			stamp.GetComponent<FaceStampPaint>().Setup();
			stamp.GetComponent<FaceStampPaint>().DragStarted(touchEvent.gesture.Position);
		}else if(stamp != null){
			touchEvent.item = stamp;
			GameObject.Find("GameState").SendMessage("Drag", touchEvent);
			if(touchEvent.gesture.Phase == ContinuousGesturePhase.Ended) stamp = null;
		}
	}
}
