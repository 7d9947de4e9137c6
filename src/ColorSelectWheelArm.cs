/*
 * Turns one arm of a colour wheel around its parent pivot, driven by static state in
 * ColorSelectWheelMain: rotation while the wheel spins, and isOpening or isClosing while it opens
 * or shuts. An arm whose stop angle falls inside a 240 degree window after the current rotation is
 * hidden at 90 degrees. Each arm reports to ColorSelectWheelMain.ArmDone once it finishes opening
 * or closing.
 */
using UnityEngine;

public class ColorSelectWheelArm : MonoBehaviour
{
	private int armNumber;
	private Transform pivot;
	private float pivotOrgRot;
	private float offset;
	private bool doneOpening = false;
	private bool doneClosing = false;
	private float stopMin;
	private bool hidden;
	
	void Start () 
	{
		pivot = transform.parent.transform;
		pivotOrgRot = pivot.eulerAngles.z;

		// The arm number is the third underscore-separated part of the name; arm 3 gives offset
		// 180 and stopMin 90.
		armNumber = int.Parse(name.Split(new char[]{'_'})[2]);
		offset = armNumber*30 + 90;
		
		stopMin = armNumber*30;
		
		Transform bg = transform.FindChild("Background");
		// Higher arms get a larger z, for example -94 for arm 3, which stacks the backgrounds in a
		// fixed order.
		bg.localPosition = new Vector3(bg.localPosition.x, bg.localPosition.y, -100 + armNumber*2);
	}

	void FixedUpdate () 
	{
		if(ColorSelectWheelMain.rotateSpeed != 0)
		{
			CheckHidden();
			if(hidden)
				pivot.eulerAngles = new Vector3(0, 0, 90);
			else
			{
				if(stopMin < ColorSelectWheelMain.rotation)
					pivot.eulerAngles = new Vector3(0, 0, offset - ColorSelectWheelMain.rotation);
				else if (stopMin >= ColorSelectWheelMain.rotation+240)
					pivot.eulerAngles = new Vector3(0, 0, (offset - ColorSelectWheelMain.rotation) - 240);

			}
		}
		
		if(ColorSelectWheelMain.isOpening && !doneOpening)
		{
			CheckHidden();
			
			if(hidden)
			{
				pivot.eulerAngles = new Vector3(0, 0, 90);
				StopOpening();
			}
			else
			{
				float targetRot;

				if(stopMin < ColorSelectWheelMain.rotation)
					targetRot = offset - ColorSelectWheelMain.rotation;
				else
					targetRot = (offset - ColorSelectWheelMain.rotation) - 240;
			
				// Normalises the target to the range 0 to 360 to match eulerAngles; for example,
				// offset 180 at rotation 300 gives -120, which becomes 240.
				targetRot = targetRot % 360;
				
				if(targetRot < 0)
					targetRot = 360 + targetRot;
				
				if(targetRot == 360)
					targetRot = 0;

				// Turns at up to 600 degrees per second until the arm is within 0.01 degrees of
				// the target.
				pivot.eulerAngles = new Vector3(0, 0, Mathf.MoveTowards(pivot.eulerAngles.z, targetRot, 600*Time.deltaTime));
				
				if(Mathf.Abs(pivot.eulerAngles.z - targetRot) < 0.01f)
					StopOpening();
			}
		}
		
		if(ColorSelectWheelMain.isClosing && !doneClosing)
		{
			pivot.eulerAngles = new Vector3(0, 0, Mathf.MoveTowards(pivot.eulerAngles.z, pivotOrgRot, 600*Time.deltaTime));
		
			if(Mathf.Abs(pivot.eulerAngles.z - pivotOrgRot) < 0.01f)
				StopClosing();
		}
	}
	
	void StopOpening()
	{
		doneOpening = true;
		// Clearing the other flag lets the arm respond to the next close, and likewise for opening
		// below.
		doneClosing = false;
		
		ColorSelectWheelMain.ArmDone();
	}
	
	void StopClosing()
	{
		doneClosing = true;
		doneOpening = false;
		
		ColorSelectWheelMain.ArmDone();
	}
	
	void CheckHidden()
	{
		hidden = false;
		
		if(ColorSelectWheelMain.rotation >= 360 && stopMin >= 360 && stopMin >= ColorSelectWheelMain.rotation)
			hidden = true;
		else if(ColorSelectWheelMain.rotation >= 360 && stopMin <= 0 + 210 && stopMin <= ColorSelectWheelMain.rotation-360)
			hidden = true;
		else if(stopMin >= ColorSelectWheelMain.rotation && stopMin <= ColorSelectWheelMain.rotation + 240)
			hidden = true;
	}
	
	public void Drag(TFDragEvent touchEvent)
	{
		// Vertical drag movement, scaled by 0.3, becomes the shared wheel spin speed.
		ColorSelectWheelMain.rotateSpeed = touchEvent.gesture.DeltaMove.y*0.3f;
	}
}
