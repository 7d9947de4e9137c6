/*
 * Loads the LoadingScene level as soon as this scene starts.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class EmptySceneBeforeLoader : MonoBehaviour {
	
	void Start () {
		Application.LoadLevel("LoadingScene");
	}
}
