using UnityEngine;

/// <summary>
/// Each frame, after Update has turned the character, copies the character's world rotation onto
/// this object.
/// </summary>
public class RotateDish : MonoBehaviour {
	private Transform charTrans;
	private Transform myTrans;
	
	void Start () {
		myTrans = transform;
		charTrans = GameObject.Find("Character").transform;
	}
	
	void LateUpdate () {
		myTrans.rotation = charTrans.rotation;
	}
}
