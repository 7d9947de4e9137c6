/*
 * Sits one z unit in front of its arm's background and forwards vertical drags to the shared wheel
 * spin speed. Taps and long presses on wheel buttons are passed to
 * ColorSelectWheelMain.SelectColor.
 */
using UnityEngine;

public class ColorSelectWheelButton : MonoBehaviour
{
	private UserInteraction userInteractionScript;
	private Transform myTrans;
	private int armNumber;
	
	void Start () 
	{
		userInteractionScript = GameObject.Find("UI").GetComponent<UserInteraction>();
		
		armNumber = int.Parse(transform.parent.name.Split(new char[]{'_'})[2]);
		
		myTrans = transform;
		// The arm's background sits at -100 plus 2n, so this gives -101 plus 2n; for example, -95
		// for arm 3.
		myTrans.localPosition = new Vector3(myTrans.localPosition.x, myTrans.localPosition.y, -100 + armNumber*2 - 1);
	}
	
	public void Drag(TFDragEvent touchEvent)
	{
		ColorSelectWheelMain.rotateSpeed = touchEvent.gesture.DeltaMove.y*0.3f;
	}
	
	public void Tap(TFTapEvent touchEvent)
	{
		//make sure its a valid color, not the background
		if(name.Contains("WheelButton"))
			ColorSelectWheelMain.SelectColor(gameObject);
	}
	
	public void LongPress(TFLongPressEvent touchEvent)
	{
		//make sure its a valid color, not the background
		if(name.Contains("WheelButton"))
			ColorSelectWheelMain.SelectColor(gameObject);
	}
}
