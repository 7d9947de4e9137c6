using UnityEngine;
using System.Collections;

public class MoviePlayer : MonoBehaviour {
	
	void Start () {
		MelreDor.Facade.OnApplicationStart();

		// Set default clip, in case something goes wrong...
		string clipName = "IntroMovie_low.mp4";
		// 720x480
		if(Screen.height > 1200) {
			clipName = "IntroMovie.mp4";
		}
		// 480x320
		else if(Screen.height > 800) {
			clipName = "IntroMovie_mid.mp4";		
		}
		if(SystemInfo.deviceModel.Contains("Amazon")){ // Kindle Fire HD seems to crash on high resolution... :(  (http://forum.unity3d.com/threads/147017-Mobile-Video-Playback-(Q1-2013)?p=1668370&viewfull=1#post1668370)
			// Force a non-hi res version
			clipName = "IntroMovie_mid.mp4";
		}
			
		StartCoroutine(PlayMovie(clipName));		
	}

	IEnumerator PlayMovie(string clipName){		
		yield return new WaitForSeconds(0.01f);
		MelreDor.Facade.PlayIntroMovie(clipName);
		Application.LoadLevel("MenuScene");				
	}
}
