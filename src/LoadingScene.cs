using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour {

	void Awake() {
		StartCoroutine(LoadScene());
	}

	//This script just waits for all assets be unloaded then loads the assigned scene in builder
	IEnumerator LoadScene() {
		yield return new WaitForSeconds(0.1f);

		AsyncOperation async;
		if (MenuScene.activeScene == "InGame") {
			async = Application.LoadLevelAsync("MenuScene");
		} else {
			async = Application.LoadLevelAsync(3);
		}
		yield return async;
	}
}
