using UnityEngine;
using System;

public class AnimateCharacterStartMenu : MonoBehaviour {
	
	private float timeToNextIdle;
	private AnimControl animControl;
	private string[] animList;

	// Use this for initialization
	void Start () {
		animControl            = GetComponent<AnimControl>();
		timeToNextIdle         = UnityEngine.Random.Range(0.2f, 1.2f);			
	}	
	
	// Update is called once per frame
	void Update () {
		
		if(!animation.isPlaying){
			timeToNextIdle -= Time.deltaTime;
		}
		
		if(timeToNextIdle < 0){
			
			
			// Refill list if empty
			if(LoadCharacter_StartMenu.idleAnimations.Count == 0){				
				foreach(Animations3DClass a in LoadCharacter_StartMenu.orgIdleAnimations){					
					LoadCharacter_StartMenu.idleAnimations.Add(a);					
				}
			}			
									
			// Get animation (and remove it from list)
			int animToUse = UnityEngine.Random.Range(0, LoadCharacter_StartMenu.idleAnimations.Count);
			animControl.Play3D(LoadCharacter_StartMenu.idleAnimations[animToUse], false);
			LoadCharacter_StartMenu.idleAnimations.RemoveAt(animToUse);
			
			// Reset timer
			timeToNextIdle         = UnityEngine.Random.Range(0.5f, 2f);
		}
	}
}
