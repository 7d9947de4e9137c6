/*
 * Builds the start menu's preset characters when its object wakes. There are three everyday
 * presets with ids 1 to 3 and three Christmas presets with ids 101 to 103. Both are kept in public
 * static lists, so they can be read without a reference to this component. Each Awake replaces
 * both lists with new ones, so waking the menu again never doubles the presets. Preset turns each
 * description into a StartCharactersClass instance made at run time.
 */
using UnityEngine;
using System.Collections.Generic;

// Sits on the main camera of the start menu. The face parts are prefabs under Prefabs/, the textures of character id N are
// Textures/Characters/CharN_<part>_paint and CharN_<part>_stamps. Each preset holds its face parts as SaveCharacter writes them.
public class StartCharacters : MonoBehaviour {

	public static List<StartCharactersClass> characters;
	public static List<StartCharactersClass> christmasCharacters;

	public void Awake () {
		characters = new List<StartCharactersClass>();
		christmasCharacters = new List<StartCharactersClass>();

		// Paired parts share a prefab and sit at mirrored x positions, and only the second one is
		// flipped. For example, the eyes sit at x -0.035 and 0.035, and the one at 0.035 is
		// mirrored.
		characters.Add(Preset(1,
			new string[] { "Eye_1", "Eye_1", "Nose_1", "Mouth_1" },
			new Vector3[] { new Vector3(-0.035f, 0.06f, 0.1f), new Vector3(0.035f, 0.06f, 0.1f), new Vector3(0f, 0.03f, 0.11f), new Vector3(0f, 0f, 0.1f) },
			new bool[] { false, true, false, false }));

		characters.Add(Preset(2,
			new string[] { "Eye_2", "Eye_2", "Eyebrow_1", "Eyebrow_1", "Mouth_2" },
			new Vector3[] { new Vector3(-0.03f, 0.055f, 0.1f), new Vector3(0.03f, 0.055f, 0.1f), new Vector3(-0.03f, 0.085f, 0.095f), new Vector3(0.03f, 0.085f, 0.095f), new Vector3(0f, 0.005f, 0.1f) },
			new bool[] { false, true, false, true, false }));

		characters.Add(Preset(3,
			new string[] { "Eye_3", "Nose_2", "Mouth_3" },
			new Vector3[] { new Vector3(0f, 0.06f, 0.1f), new Vector3(0f, 0.03f, 0.11f), new Vector3(0f, 0f, 0.1f) },
			new bool[] { false, false, false }));

		christmasCharacters.Add(Preset(101,
			new string[] { "Eye_1", "Eye_1", "Nose_2", "Mouth_2" },
			new Vector3[] { new Vector3(-0.035f, 0.06f, 0.1f), new Vector3(0.035f, 0.06f, 0.1f), new Vector3(0f, 0.03f, 0.11f), new Vector3(0f, 0f, 0.1f) },
			new bool[] { false, true, false, false }));

		christmasCharacters.Add(Preset(102,
			new string[] { "Eye_2", "Eye_2", "Mouth_1" },
			new Vector3[] { new Vector3(-0.03f, 0.055f, 0.1f), new Vector3(0.03f, 0.055f, 0.1f), new Vector3(0f, 0f, 0.1f) },
			new bool[] { false, true, false }));

		christmasCharacters.Add(Preset(103,
			new string[] { "Eye_3", "Eyebrow_1", "Nose_1", "Mouth_3" },
			new Vector3[] { new Vector3(0f, 0.06f, 0.1f), new Vector3(0f, 0.09f, 0.095f), new Vector3(0f, 0.03f, 0.11f), new Vector3(0f, 0f, 0.1f) },
			new bool[] { false, false, false, false }));
	}

	/// <summary>
	/// The three arrays are read in parallel by index: part i is the prefab partNames[i], placed at
	/// partPos[i] and flipped when partFlipX[i] is true. numParts is taken from partNames alone, so
	/// the other two arrays must have the same length.
	/// </summary>
	static StartCharactersClass Preset (int id, string[] partNames, Vector3[] partPos, bool[] partFlipX) {
		StartCharactersClass character = ScriptableObject.CreateInstance<StartCharactersClass>();
		character.id = id;
		character.numParts = partNames.Length;
		character.partNames = partNames;
		character.partPos = partPos;
		character.partFlipX = partFlipX;
		return character;
	}
}
