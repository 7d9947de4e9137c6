/*
 * Drives the box that carries the character on and off screen by playing the box clip named in
 * currAnim, which CharacterAnimation rewrites to match the character's chosen intro or outro clip.
 * Update polls that clip to move the state from SlidingIn to OnScreen, or from SlidingOut to
 * either another slide-in or OffScreen. The outside of the box is hidden by setting its three
 * material shaders to null and shown again by restoring the shaders cached in Start.
 */
using UnityEngine;
using System.Collections;

// This script is attatched to the box. 
// It switches the animation out with variables.
public class AnimateBox : MonoBehaviour {
    private CharacterAnimation charAnim;
    private GameObject box;
	
	private UserInteraction userInteraction;
	
	private Material boxOutsideColour;
	private Material boxOutsideWhite;
	private Material doorLogo;
	
	private Shader boxOutsideColourShader;
	private Shader boxOutsideWhiteShader;
	private Shader doorLogoShader;
	
	private Color outsideBoxColor;
	
	BoxAnimationState animState;

	private bool shouldSlideIn;
	
	private int launchCount;
	private float animSpeed = -0.8f;
	
	private bool shouldShowEditCharButtons;
	
	private bool buttonsAreHidden = true;
	private InputManager inputManager;
	
	public static string currAnim = "Box_Intro_WaveFinger";

    void Awake () {
		box = GameObject.Find("box");
		inputManager = Camera.main.GetComponent<InputManager>();
		
		// PlayerPrefs.GetInt returns 0 when the key is missing, so launches with counts 0, 1 and 2
		// mark the buttons as shown and enable input after 2.5 seconds.
		launchCount = PlayerPrefs.GetInt("launchCount");
		PlayerPrefs.SetInt("launchCount", launchCount + 1);
		
		if (launchCount < 3) {
			buttonsAreHidden = false;
			Invoke("EnableInput", 2.5f);
		}
    }

    void Start () {
        animState = BoxAnimationState.OffScreen;
		outsideBoxColor = new Color(1f, 1f, 1f, 1f);
		
		// Materials are matched by a substring of their names. The shaders are cached below so
		// that ShowOutsideOfBoxImmediately can put them back after setting them to null.
		foreach(Material m in box.renderer.materials) {
			if( m.name.Contains("boxOutsideColour")) {
				boxOutsideColour = m;
			}
			if( m.name.Contains("boxOutsideWhite")) {
				boxOutsideWhite = m;
			}
			if( m.name.Contains("doorLogo")) {
				doorLogo = m;
			}
		}
		
		if (boxOutsideColour == null) {
			Debug.Log("ERROR!! Couldn't find boxOutsideColour material");
		}
		
		if (boxOutsideWhite == null) {
			Debug.Log("ERROR!! Couldn't find boxOutsideWhite material");
		}
		
		if (doorLogo == null) {
			Debug.Log("ERROR!! Couldn't find doorLogo material");
		}
		
		boxOutsideColourShader = boxOutsideColour.shader;
		boxOutsideWhiteShader = boxOutsideWhite.shader;
		doorLogoShader = doorLogo.shader;
		
		userInteraction = GameObject.Find("UI").GetComponent<UserInteraction>();
		charAnim = GameObject.Find("Character").GetComponent<CharacterAnimation>();
		
		// play the forward and backward animation - animation plays backwards
        animation["Box_Intro_WaveFinger"].speed = -1;
        animation.Play("Box_Intro_WaveFinger");
		StartCoroutine(SlideInAfterDelay(0.1f));
    }
	
	private IEnumerator SlideInAfterDelay(float delay) {
		yield return new WaitForSeconds(delay);
		SlideIn();
	}

    public void SlideIn () {
        animState = BoxAnimationState.SlidingIn;
		ShowOutsideOfBoxImmediately(true);
		// PlayIntroAnimation must run before the clip lookup below, because it picks the
		// character's intro and rewrites currAnim to the matching box clip name.
		charAnim.PlayIntroAnimation();
		if (!animation[currAnim]) Debug.LogError(currAnim + " doesn't exist");	
		animation[currAnim].time = 0;
		animation[currAnim].speed = 1;
        animation.Play(currAnim); // sliding in
    }

	public void SlideOut (bool shouldSlideInAgain) {
		shouldSlideIn = shouldSlideInAgain;
		ShowOutsideOfBoxImmediately(true);
		// As in SlideIn, this call sets currAnim first, so the box plays its outro clip forward
		// from time 0.
		charAnim.PlayOutroAnimation();
		animation[currAnim].time = 0;
		animation[currAnim].speed = 1;
		animation.Play(currAnim);
		animState = BoxAnimationState.SlidingOut;
		
		// Marking the buttons hidden lets the next slide-in bring them back near the end of its
		// clip.
		buttonsAreHidden = true;
		StartCoroutine(userInteraction.HideAllButtons(true, 0));
	}
	
	private void EnableInput() {
		inputManager.EnableInput();
	}
	
	public float AnimationLength() {
		return animation[currAnim].length;
	}
	
	private IEnumerator ShowOutsideOfBox(bool show, float delay) {
		yield return new WaitForSeconds(delay);
		ShowOutsideOfBoxImmediately(show);
	}
	
	/// <summary>
	/// A null shader hides that part of the box. Passing true restores the cached shaders and
	/// reapplies the saved colour, so a colour set while the box was hidden still shows.
	/// </summary>
	private void ShowOutsideOfBoxImmediately(bool show) {
		if (show) {
			boxOutsideColour.shader = boxOutsideColourShader;
			boxOutsideWhite.shader = boxOutsideWhiteShader;
			doorLogo.shader = doorLogoShader;
			boxOutsideColour.SetColor("_LightColor", outsideBoxColor);
		}
		else {
			boxOutsideColour.shader = null;
			boxOutsideWhite.shader = null;
			doorLogo.shader = null;
		}
	}
	
	/// <summary>
	/// The colour is stored so that ShowOutsideOfBoxImmediately(true) can apply it again later.
	/// </summary>
	public void SetBoxOutsideColor(Color newColor) {
		outsideBoxColor = newColor;
		boxOutsideColour.SetColor("_LightColor", outsideBoxColor);
	}

    void Update () {
        //if the box animation has finished playing
		
		if (buttonsAreHidden && animState == BoxAnimationState.SlidingIn && animation.isPlaying && animation[currAnim].time > animation[currAnim].length - 2.5f) {
			// Buttons appear once the slide-in clip is inside its last 2.5 seconds; for a 4-second
			// clip that is after 1.5 seconds. Because of the else, the end-of-clip branch does not
			// run in the same frame.
			StartCoroutine(userInteraction.HideAllButtons(false, 0f)); // animate in buttons	
			buttonsAreHidden = false;
		} else
        // when anim finishes swap shader
        if (animState == BoxAnimationState.SlidingIn && !animation.isPlaying)
        {
			// after the box has slid in, hide the front of the box and show the buttons
			ShowOutsideOfBoxImmediately(false);          				
            // Reaching OnScreen clears isFrozen, which lets the CharacterAnimation idle loop run
            // again.
            animState = BoxAnimationState.OnScreen;
			
			charAnim.isFrozen = false;
			userInteraction.LoadDelayedAtlases();
			inputManager.EnableInput();
        }
		
		// A finished slide-out either clears the character, swaps the box texture and slides in
		// again, or leaves the box off screen with input disabled.
		if (animState == BoxAnimationState.SlidingOut && !animation.isPlaying)
		{
			// we check if we should slide back in or leave the box on screen
			if (shouldSlideIn) {
				// show the outside of the box
				ShowOutsideOfBoxImmediately(true);
				animState = BoxAnimationState.SlidingIn;
				userInteraction.GetComponent<ClearCharacter>().Clear();
				userInteraction.gameObject.GetComponent<ChangeBackgroundPattern>().SwitchToRandomBoxTexture();
				SlideIn();
			}
			else {
				animState = BoxAnimationState.OffScreen;
				inputManager.DisableInput();
				return;
			}
		}
    }
}
