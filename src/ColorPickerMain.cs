/*
 * Keeps the colour picker's selection in static state shared by every caller: the selected button,
 * the arm it sits on, a shadow and a black or white check mark. Awake must run before SelectColor,
 * since it caches the shadows and the UserInteraction script. Start then selects a default button
 * and tints every background sprite. Selecting a button forwards its background colour to
 * UserInteraction, returns the previous button to unit scale, and moves a shadow and a check mark
 * onto the new one. CenterSelectedColor scrolls the draggable panel so the selected arm is in
 * view.
 */
using UnityEngine;
using Holoville.HOTween;

public class ColorPickerMain : MonoBehaviour
{
	public static GameObject selectedColorObj = null;

	private static GameObject[] colorShadow;
	/// <summary>
	/// Index of the shadow currently shown; it starts at 0, and that shadow is hidden first on each
	/// selection.
	/// </summary>
	private static int oldShadowId;
	
	private static Transform myTrans;
	private static Vector3[] orgScale;
	
	private static UserInteraction userInteractionScript;
	
	private static int selectedArm;
	private static float orgClippingCenterX;
	
	private static GameObject panelColorPicker;

	private static GameObject checkMarkBlack;
	private static GameObject checkMarkWhite;

	void Awake()
	{
		myTrans = transform;
		
		// There are three shadows, found as ColorShadow_1 to ColorShadow_3, one per button
		// position on an arm.
		colorShadow = new GameObject[3];
		orgScale = new Vector3[colorShadow.Length];
		
		for(int i = 1; i < 4; i++)
		{
			colorShadow[i - 1] = GameObject.Find("ColorShadow_" + i);
			colorShadow[i - 1].SetActive(false);
			
			orgScale[i - 1] = colorShadow[i - 1].transform.localScale;
		}
		
		//Color userInteraction settings
		userInteractionScript = GameObject.Find("UI").GetComponent<UserInteraction>();
		
		panelColorPicker = GameObject.Find("Panel_ColorPicker");
	}
	
	void Start () 
	{
		checkMarkBlack = GameObject.Find("Check_Black");
		checkMarkWhite = GameObject.Find("Check_White");

		orgClippingCenterX = GameObject.Find("Panel_DraggableColorPicker").GetComponent<UIPanel>().clipRange.x + 20;//add some for padding
		
		selectedColorObj = GameObject.Find("ColorArm_6").transform.FindChild("ColorPickerButton_2").gameObject;//currently center
		// The object selected here is already in selectedColorObj, so the first call tweens that
		// same button to unit scale.
		SelectColor(selectedColorObj);
		
		UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
		
		foreach(UISprite sprite in sprites)
		{
			if(sprite.name.Contains("Background"))
				sprite.color += userInteractionScript.colorModifier;
		}
	}

	public static void SelectColor(GameObject selection)
	{
		// The arm number is the part after the first underscore of the parent's name; for example,
		// ColorArm_6 gives 6.
		selectedArm = int.Parse(selection.transform.parent.name.Split(new char[]{'_'})[1]);
		
		Color selectColor = selection.transform.FindChild("Background").GetComponent<UISprite>().color;
		
		//Send the color back to userInteraction
		userInteractionScript.SetColorFromPaletteA(selectColor);

		// The previous shadow is reparented here and hidden before the new one is placed.
		colorShadow[oldShadowId].transform.parent = myTrans;
		colorShadow[oldShadowId].SetActive(false);
		
		HOTween.To(selectedColorObj.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1,1,1)).Ease(EaseType.EaseOutQuint));
		
		selectedColorObj = selection;
		
		// Button names end in 1 to 3, so ColorPickerButton_2 maps to shadow index 1.
		int id = int.Parse(selectedColorObj.name.Split(new char[]{'_'})[1]) - 1;
		
		oldShadowId = id;
		
		colorShadow[id].transform.parent = selectedColorObj.transform;
		colorShadow[id].transform.localPosition = Vector3.zero;
		colorShadow[id].transform.localScale = orgScale[id];
		colorShadow[id].SetActive(true);
	
		if(selectColor.r + selectColor.g + selectColor.b < 0.2f) //if the color is dark
		{
			// The mark is rebuilt only when it is not already on this button, so reselecting
			// leaves it in place.
			if(checkMarkWhite.transform.parent != selectedColorObj.transform)
				FadeInCheckMark(checkMarkWhite);
		}
		else//otherwise use a black checkmark
		{
			if(checkMarkBlack.transform.parent != selectedColorObj.transform)
				FadeInCheckMark(checkMarkBlack);
		}
	}
	
	private static void FadeInCheckMark(GameObject checkMark)
	{
		// Both marks are detached, shrunk to zero and hidden, so only the chosen one reappears,
		// growing from nothing.
		checkMarkBlack.transform.parent = null;
		checkMarkWhite.transform.parent = null;
		
		checkMarkBlack.transform.localScale = Vector3.zero;
		checkMarkWhite.transform.localScale = Vector3.zero;
		
		checkMarkBlack.SetActive(false);
		checkMarkWhite.SetActive(false);

		checkMark.transform.parent = selectedColorObj.transform;
		
		// Aligns the mark to the lower-left corner of the button's collider bounds in world space,
		// then nudges it 55 and 50 local units right and up.
		float selPosX = selectedColorObj.transform.position.x - selectedColorObj.collider.bounds.size.x*0.5f;
		float selPosY = selectedColorObj.transform.position.y - selectedColorObj.collider.bounds.size.y*0.5f;
		float selPosZ = selectedColorObj.transform.position.z;
		
		checkMark.transform.position = new Vector3(selPosX, selPosY, selPosZ);
		checkMark.transform.localPosition = new Vector3(checkMark.transform.localPosition.x + 55, checkMark.transform.localPosition.y + 50, checkMark.transform.localPosition.z);
		
		checkMark.SetActive(true);
		
		Holoville.HOTween.Sequence sequ = new Holoville.HOTween.Sequence(new SequenceParms());
		// Scales the mark from zero to 280 over 0.25 seconds with an overshooting ease.
		sequ.Append(HOTween.To(checkMark.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(280, 280, 1)).Ease(EaseType.EaseOutBack)));
		sequ.Play();
	}
	
	public static void CenterSelectedColor()
	{
		// The panel is activated for the calculation and restored to its earlier state at the end.
		bool active = panelColorPicker.active;
			
		if(!active)
			panelColorPicker.active = true;
		
		UIPanel colorPicker = GameObject.Find("Panel_DraggableColorPicker").GetComponent<UIPanel>();
		
		float dist = 230;
		float offset = 0;
		
		// Height over width picks an extra offset: none up to 1.4, half of 230 between 1.4 and
		// 1.6, and the full 230 above 1.6.
		float ratio = (float)Screen.height/(float)Screen.width;
		
		if(ratio > 1.4 && ratio < 1.6)
			offset = dist*0.5f;
		
		if(ratio > 1.6)//sixteen by nine aspect
			offset = dist;
		
		// Arms 0 to 2 replace that offset entirely; for example, arm 1 gets 460.
		if(selectedArm < 3)//always posiiton first few arms in center no matter what
			offset = dist*(3-selectedArm);
		
		if(selectedArm > 16)//always posiiton last few arms in center no matter what
		{
			// For example, arm 18 at ratio 1.7 gets -460 plus twice 230, which is 0.
			offset = dist*(16-selectedArm) + offset * 2;
			
			if(ratio < 1.4)
				offset += 56;
		}
		
		// For example, arm 10 at ratio 1.5 gives 7 times 230 plus 115, which is 1725 past the
		// stored centre.
		float centerCalc = orgClippingCenterX + (selectedArm-3)*dist + offset;

		colorPicker.clipRange = new Vector4(centerCalc, 0, colorPicker.clipRange.z, 1024*2f);
		// The panel moves by the negative of the clip centre, so the clipped window and its
		// contents shift together.
		colorPicker.transform.localPosition = new Vector3(-centerCalc, colorPicker.transform.localPosition.y, colorPicker.transform.localPosition.z);
		
		panelColorPicker.active = active;
	}
}
