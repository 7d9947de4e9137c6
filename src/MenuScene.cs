/*
 * Drives the start menu. Awake applies the saved music setting and caches scene objects, Start
 * plays the camera slide-down, and Update shows the GUI once that camera animation stops, adding
 * an idle camera animation only when antialiasing is on. Pressing play records the background and
 * camera positions so Update can drag the background with the camera, tweens the button away and
 * pans the camera for panOutTime seconds. Two coroutines timed from panOutTime then fade to white
 * and load EmptySceneBeforeLoader.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MenuScene : MonoBehaviour {
	
	public AudioClip buttonClip;
	public UIAtlas guiPanelAtlas;
	
	/// <summary>
	/// Static, so LoadingScene can read it to choose which level to load next.
	/// </summary>
	public static string activeScene = "Menu";	
	
	private Transform bgTrans;
	private Transform camTrans;	
	private Vector3 bgOrgPos;
	private Vector3 cameraOrgPos;
	private Animation guiAnim;
	private Animation playButtonAnim;
	
	private float panOutTime = 2f;
	
	private bool playPressed;	
	private bool shouldPlayCameraIdleAnim = true;
	
	void Awake () {
		MusicSettingChanged();
		
		bgTrans = GameObject.Find("background").transform;
		camTrans = Camera.main.transform;
		guiAnim = GameObject.Find("Anchor").animation;
		playButtonAnim = GameObject.Find("PlayButtonBackground").animation;
		
		activeScene = "Menu";
				
        // Load menu atlas instead of the N2v2 version, so it includes the play button
        guiPanelAtlas.replacement =  Resources.Load("Textures/GUI/GUI_StartMenu", typeof(UIAtlas)) as UIAtlas;
	}
	
	void Start () {
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		guiAnim.gameObject.SetActive(false);
		animation.Play("cameraStartSlideDown");
		
		
		StartCoroutine(ShowTelvelixNews());
		
		// With antialiasing off, the idle camera animation is skipped and the third Update branch
		// shows the GUI once instead.
		if(QualitySettings.antiAliasing == 0){ // AA is off = device is not ment for camera animations...
			shouldPlayCameraIdleAnim = false;
		}
	}
	
	void Update () {
		
		// Check androind back button
    if (!ParentalLock.visible && Input.GetKeyUp(KeyCode.Escape)) 
    {
        // Escape quits only while ParentalLock is not visible.
        Application.Quit();
    }
		
		
		// Set background position based on camera
		if(playPressed){
			// Moves the background by the camera's offset from where it was when play was pressed:
			// if the camera goes from x 0 to -1.8, the background also shifts -1.8 in x.
			bgTrans.position = bgOrgPos + camTrans.position - cameraOrgPos;
		}
		else if(!animation.isPlaying && shouldPlayCameraIdleAnim){
			guiAnim.gameObject.SetActive(true);
			guiAnim.Play();
			animation.Play("cameraStartIdle");
			Invoke("StartPlayButtonAnim", 1f); // The startButton has some idle movement of its own, we have to wait until that has reached its final position.
		}else if(!animation.isPlaying && !shouldPlayCameraIdleAnim && !guiAnim.gameObject.activeInHierarchy){
			guiAnim.gameObject.SetActive(true);
			guiAnim.Play();
			Invoke("StartPlayButtonAnim", 1f);
		}
	}

	void StartPlayButtonAnim(){
		playButtonAnim.Play();
	}
	
	IEnumerator ShowTelvelixNews(){
		yield return new WaitForSeconds(4f);
		Debug.Log( "ShowTelvelixNews, prepared to show GUI" );
		MelreDor.Facade.ShowGUI(true, false);		
	}	
	
	void HideTelvelixNews(){
		MelreDor.Facade.HideGUI(true);
	}	
	
	void OnApplicationPause(bool paused){
		if(paused == false){
			MusicSettingChanged();
		}
	}
	
	void MusicSettingChanged(){
		AudioSource music = GameObject.Find("Music").audio;
		// A missing key defaults to 1, so music is on unless the stored value is something other
		// than 1.
		music.volume = PlayerPrefs.GetInt("music_enabled", 1) == 1 ? 1 : 0;
		if(music.volume > 0) music.Play();
	}
	
	void ButtonPlayPress(GameObject button){
		playButtonAnim.Stop();
		HideTelvelixNews();
	}
	
	void ButtonPlayOff(GameObject button){
		// Restarts the idle animation only before play is pressed, so releasing the button
		// afterwards leaves it still.
		if(! playPressed){
			playButtonAnim.Play();
		}
	}
	
	void ButtonPlay(GameObject button){

		playPressed = true;

		GameObject.Find("Music").audio.PlayOneShot(buttonClip);
		
		playButtonAnim.Stop();
		// Removing the scale component and the collider stops the button reacting to further
		// touches.
		DestroyImmediate(playButtonAnim.transform.parent.gameObject.GetComponent<UIButtonScale>());
		DestroyImmediate(playButtonAnim.transform.parent.collider);
		
		// Set initial values for background and camera position so we'll know how to move BG
		bgOrgPos = bgTrans.position;
		cameraOrgPos = camTrans.position;
		animation.Stop();

		//Hide the button
		HOTween.To(button.transform, 0.7f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 1f)).Ease(EaseType.EaseInOutSine));

		//Rotate the button
		Sequence bounceSeq = new Sequence(new SequenceParms());
		// Four 0.2 second swings (190, 20, 210, 40 degrees) take 0.8 seconds, slightly longer than
		// the 0.7 second shrink.
		bounceSeq.Append(HOTween.To(button.transform, 0.2f, new TweenParms().Prop("rotation", Quaternion.Euler(0f, 0f, 190f)).Ease(EaseType.Linear)));
		bounceSeq.Append(HOTween.To(button.transform, 0.2f, new TweenParms().Prop("rotation", Quaternion.Euler(0f, 0f, 20f)).Ease(EaseType.Linear)));
		bounceSeq.Append(HOTween.To(button.transform, 0.2f, new TweenParms().Prop("rotation", Quaternion.Euler(0f, 0f, 210f)).Ease(EaseType.Linear)));
		bounceSeq.Append(HOTween.To(button.transform, 0.2f, new TweenParms().Prop("rotation", Quaternion.Euler(0f, 0f, 40f)).Ease(EaseType.Linear)));		
		bounceSeq.Play();
		
		//Move the camera
		HOTween.To(Camera.main.transform, panOutTime, new TweenParms().Prop("position", new Vector3(-1.8f, camTrans.position.y, camTrans.position.z)).Ease(EaseType.EaseInCubic));
		GameObject.Find("PlayButton").GetComponent<UIButtonMessage>().enabled = false;
		
		StartCoroutine("LoadScene");
		
		//Fade to white
		StartCoroutine("FadeToWhite");

	}
	
	IEnumerator LoadScene(){
		
		// Waits the full pan time (2 seconds) so the camera move finishes before the level
		// changes; clearing the atlas replacement set in Awake drops that reference before unused
		// assets are unloaded.
		yield return new WaitForSeconds(panOutTime);
		guiPanelAtlas.replacement =  null; 
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("EmptySceneBeforeLoader");
	}
	
	IEnumerator FadeToWhite(){
		
		// Starts at 2 - 1.1 = 0.9 seconds, so the fade begins 1.1 seconds before LoadScene changes
		// level.
		yield return new WaitForSeconds(panOutTime - 1.1f);
		
		GameObject.Find("WhitePlane").GetComponent<FadeIn>().FadeToWhite();
	}
}
