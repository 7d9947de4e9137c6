/*
 * Rescales the sibling UIAnchor's horizontal relative offset by screen height over width, once at
 * start.
 */
using UnityEngine;

public class AnchorAddon : MonoBehaviour
{
	private UIAnchor thisAnchor;

    private void Start ()
	{
		thisAnchor = gameObject.GetComponent<UIAnchor>();
		
		thisAnchor.relativeOffset.x = thisAnchor.relativeOffset.x * Screen.height / Screen.width;
    }
}
