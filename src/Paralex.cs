/*
 * Shifts the layers sideways with device tilt. The x acceleration, clamped to ±0.1, is smoothed
 * each frame, and layer i eases toward x = i × 2 × that value, so layer 0 stays put and layer 3
 * moves at most 0.6.
 */
using UnityEngine;

public class Paralex : MonoBehaviour {

	public GameObject[] layers;
	float GyroX;
	float GyroY;
	float distance = 2.0f;
	float speed = 16.0f;

	// Update is called once per frame
	void Update () {
		GyroX = Mathf.Lerp(GyroX, Mathf.Clamp(Input.acceleration.x, -0.1f, 0.1f), 8 * Time.deltaTime);
		for (int i = 0; i < layers.Length; i++) {
			Vector3 parallexPosition = new Vector3(i*distance*GyroX, layers[i].transform.localPosition.y, layers[i].transform.localPosition.z);
			layers[i].transform.localPosition = Vector3.Lerp(layers[i].transform.localPosition, parallexPosition, speed * Time.deltaTime);
		}
	}
}
