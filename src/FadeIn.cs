using UnityEngine;
using System.Collections;

// Sits on the "WhitePlane" in front of the menu camera.
public class FadeIn : MonoBehaviour {

	public float fadeTime = 1f;

	public void FadeToWhite () {
		StartCoroutine(Fade());
	}

	IEnumerator Fade () {
		Color color = Color.white;
		color.a = 0;
		renderer.enabled = true;
		while(color.a < 1){
			color.a = Mathf.MoveTowards(color.a, 1, Time.deltaTime / fadeTime);
			renderer.material.color = color;
			yield return null;
		}
	}
}
