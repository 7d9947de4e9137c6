using UnityEngine;

// One preset character of the start menu: its texture id and its face parts (prefab name, position on the head, mirrored or not).
public class StartCharactersClass : ScriptableObject {
	public int id;
	public int numParts;
	public string[] partNames;
	public Vector3[] partPos;
	public bool[] partFlipX;
}
