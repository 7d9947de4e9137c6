using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class IntroScene : MonoBehaviour {

	void Awake(){
		if(SystemInfo.deviceModel.Contains("KFTT")){ // KindleFire HDX kills the camera, so no AA...
			// Doing nothing...
		} else if (Screen.height > 1000 || Screen.width > 1000){
			if(SystemInfo.graphicsMemorySize + SystemInfo.systemMemorySize > 700){ // This filters out iPad 2 and iPhone 4 but allows iPad 3, iPhone 4s, iPhone 5, iPhone 5c Nexus 7, iPad 4... Basically everything newish. We take graphic+ system memory (as that is shared in iOS).
				QualitySettings.antiAliasing = 2;
			}
		}
	}
}
