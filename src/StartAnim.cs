/*
 * Provides an empty StartAnimComplete method that does nothing when called.
 */
using UnityEngine;

public class StartAnim : MonoBehaviour {
	
	public void StartAnimComplete() {
	}
}
