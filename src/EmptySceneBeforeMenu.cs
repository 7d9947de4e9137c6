/*
 * Runs garbage collection, unloads unused assets, then loads the LoadingScene level.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class EmptySceneBeforeMenu : MonoBehaviour {
	
	void Start () {
		GC.Collect();
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("LoadingScene");
	}
}
