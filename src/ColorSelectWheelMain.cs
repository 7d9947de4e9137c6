using UnityEngine;

// The colour wheel: its arms follow rotation, which drags on the arms and buttons spin through rotateSpeed until it runs down.
public class ColorSelectWheelMain : MonoBehaviour
{
	public static float rotation;
	public static float rotateSpeed;
	public static bool isOpening;
	public static bool isClosing;

	private static int numArms;
	private static int armsDone;
	private static UserInteraction userInteractionScript;
	private bool isOpen;

	void Start()
	{
		userInteractionScript = GameObject.Find("UI").GetComponent<UserInteraction>();
		numArms = FindObjectsOfType<ColorSelectWheelArm>().Length;
	}

	void FixedUpdate()
	{
		if(rotateSpeed == 0)
			return;

		rotation = Mathf.Repeat(rotation + rotateSpeed, numArms*30);
		rotateSpeed *= 0.9f;

		if(Mathf.Abs(rotateSpeed) < 0.01f)
			rotateSpeed = 0;
	}

	// The wheel's button: opens a closed wheel and closes an open one, once the arms have stopped.
	public void OpenClose()
	{
		if(isOpening || isClosing)
			return;

		isOpen = !isOpen;
		isOpening = isOpen;
		isClosing = !isOpen;
	}

	public static void ArmDone()
	{
		armsDone++;

		if(armsDone < numArms)
			return;

		armsDone = 0;
		isOpening = false;
		isClosing = false;
	}

	public static void SelectColor(GameObject button)
	{
		Color selectColor = button.transform.FindChild("Background").GetComponent<UISprite>().color;

		//Send the color back to userInteraction
		userInteractionScript.SetColorFromPaletteA(selectColor);
	}
}
