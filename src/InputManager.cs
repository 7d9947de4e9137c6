using UnityEngine;

// The box game's input, on the main camera: while enabled it turns the mouse into the touch library's gestures, sent as
// "Tap", "Drag" and "LongPress" messages to the object under the pointer when it went down. Those on the character (its parts
// and face parts) go to the game, which zooms, turns or hands them on to the zoomed part.
public class InputManager : MonoBehaviour {

	public float dragThreshold = 5f;
	public float longPressDuration = 1f;

	private bool inputEnabled;
	private GameObject item;
	private Vector2 startPosition;
	private Vector2 lastPosition;
	private float pressTime;
	private bool isDragging;
	private bool longPressed;
	private Game game;

	void Start () {
		game = GameObject.Find("GameState").GetComponent<Game>();
	}

	public void EnableInput () {
		inputEnabled = true;
	}

	public void DisableInput () {
		inputEnabled = false;
	}

	void Update () {
		if(!inputEnabled) return;

		Vector2 position = Input.mousePosition;

		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			item = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
			startPosition = lastPosition = position;
			pressTime = Time.time;
			isDragging = longPressed = false;
		}
		if(item == null) return;

		if(Input.GetMouseButton(0)){
			if(!isDragging && !longPressed && Vector2.Distance(position, startPosition) > dragThreshold){
				isDragging = true;
				Send("Drag", new TFDragEvent(), ContinuousGesturePhase.Started, position);
			}else if(isDragging && position != lastPosition){
				Send("Drag", new TFDragEvent(), ContinuousGesturePhase.Updated, position);
			}else if(!isDragging && !longPressed && Time.time - pressTime >= longPressDuration){
				longPressed = true;
				Send("LongPress", new TFLongPressEvent(), ContinuousGesturePhase.None, position);
			}
		}else if(Input.GetMouseButtonUp(0)){
			if(isDragging){
				Send("Drag", new TFDragEvent(), ContinuousGesturePhase.Ended, position);
			}else if(!longPressed){
				Send("Tap", new TFTapEvent(), ContinuousGesturePhase.None, position);
			}
			item = null;
		}
	}

	private void Send (string message, TFGestureEvent touchEvent, ContinuousGesturePhase phase, Vector2 position) {
		touchEvent.item = item;
		touchEvent.gesture.Phase = phase;
		touchEvent.gesture.Position = position;
		touchEvent.gesture.StartPosition = startPosition;
		touchEvent.gesture.DeltaMove = position - lastPosition;
		lastPosition = position;
		GameObject receiver = item.GetComponent<LinePaint>() != null || item.GetComponent<StampPaintBase>() != null ? game.gameObject : item;
		receiver.SendMessage(message, touchEvent, SendMessageOptions.DontRequireReceiver);
	}
}
