using UnityEngine;

public class ColorPicker : MonoBehaviour
{
	public void Tap(TFTapEvent touchEvent)
	{
		//Handles the click
		ColorPickerMain.SelectColor(gameObject);
	}
	
	public void LongPress(TFLongPressEvent touchEvent)
	{
		//Handles the click
		ColorPickerMain.SelectColor(gameObject);
	}
}
