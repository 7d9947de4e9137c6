// Stands in for the touch-gesture library: the gesture events that the input side sends by SendMessage
// ("Tap", "Drag", "LongPress", "Pinch", "Twist"), the scroll view base and the button that relays a tap.
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class TFGesture
{
	public Vector2 Position { get; set; }
	public Vector2 StartPosition { get; set; }
	public Vector2 DeltaMove { get; set; }
	public ContinuousGesturePhase Phase { get; set; }
}

public abstract class TFGestureEvent
{
	public TFGesture gesture = new TFGesture();
	public GameObject item;
}

public class TFTapEvent : TFGestureEvent { }
public class TFDragEvent : TFGestureEvent { }
public class TFLongPressEvent : TFGestureEvent { }
public class TFPinchEvent : TFGestureEvent { }
public class TFTwistEvent : TFGestureEvent { }

public class TFScrollView : MonoBehaviour { }

public class TFButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public void Tap(TFTapEvent touchEvent)
	{
		if (enabled) target.SendMessage(functionName);
	}
}
