using UnityEngine;
using System.Collections;

// Sits on the character. Plays the 3D clips on the rig's Animation and the face expressions ("Happy_1", "BlinkReverse_1"...)
// on the Animation of each face part: eyes and eyebrows for the eyes, the mouth for the mouth.
public class AnimControl : MonoBehaviour {

	private Animation rig;

	void Start () {
		rig = GetComponentInChildren<Animation>();
	}

	public void Play3D(Animations3DClass anim) {
		Play3D(anim, false);
	}

	public void Play3D(Animations3DClass anim, bool crossFade) {
		if(crossFade){
			rig.CrossFade(anim.anim3D);
		}else{
			rig.Play(anim.anim3D);
		}
	}

	public bool isPlaying2D() {
		foreach(string tag in new string[]{"Eye", "Eyebrow", "Mouth"}){
			foreach(GameObject part in GameObject.FindGameObjectsWithTag(tag)){
				if(part.animation.isPlaying) return true;
			}
		}
		return false;
	}

	public void AnimateEyes(string expression) {
		AnimateFace("Eye", expression);
		AnimateFace("Eyebrow", expression);
	}

	public void AnimateMouth(string expression) {
		AnimateFace("Mouth", expression);
	}

	public IEnumerator AnimateEyesWithDelay(string expression, float delay) {
		yield return new WaitForSeconds(delay);
		AnimateEyes(expression);
	}

	public IEnumerator AnimateMouthWithDelay(string expression, float delay) {
		yield return new WaitForSeconds(delay);
		AnimateMouth(expression);
	}

	private void AnimateFace(string tag, string expression) {
		foreach(GameObject part in GameObject.FindGameObjectsWithTag(tag)){
			part.animation.Play(expression);
		}
	}
}
