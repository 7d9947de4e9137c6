using UnityEngine;
using System.Collections;

public class FaceStamps : MonoBehaviour {
	public static ArrayList faceStamps = new ArrayList();
	
	void Awake(){
		faceStamps = new ArrayList();
	}

	void Update(){

		if(faceStamps.Count == 0){
			return;
		}
		int x = 0;

		foreach (GameObject go in faceStamps){
			x = x + 10;
			//make sure the faces are rendered in the order they were placed.
			go.renderer.material.renderQueue = 3000 + x;
		}
	}
}
