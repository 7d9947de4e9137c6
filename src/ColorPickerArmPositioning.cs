/*
 * Places each colour arm horizontally using the number after the underscore in its name, spaced at
 * 80% of its background width and shifted left by half the screen width.
 */
using UnityEngine;

public class ColorPickerArmPositioning : MonoBehaviour
{
	void Awake ()
	{
		float orgWidth = transform.FindChild("Background").localScale.x;
		
		float offset = orgWidth * -0.2f;
		
		transform.localPosition = new Vector3(int.Parse(name.Split(new char[]{'_'})[1]) * (orgWidth + offset) - Screen.width * 0.5f, transform.localPosition.y, 0);
	}
}
