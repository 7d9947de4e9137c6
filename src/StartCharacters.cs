using UnityEngine;
using System.Collections.Generic;

// Sits on the main camera of the start menu. The face parts are prefabs under Prefabs/, the textures of character id N are
// Textures/Characters/CharN_<part>_paint and CharN_<part>_stamps. The lines of each preset are the ones SaveCharacter writes.
public class StartCharacters : MonoBehaviour {

	public static List<StartCharactersClass> characters;
	public static List<StartCharactersClass> christmasCharacters;

	public void Awake () {
		StartCharactersClass character;
		characters = new List<StartCharactersClass>();
		christmasCharacters = new List<StartCharactersClass>();

		character = ScriptableObject.CreateInstance<StartCharactersClass>();
		character.id = 1;
		character.numParts = 4;
		character.partNames = new string[character.numParts];
		character.partPos = new Vector3[character.numParts];
		character.partFlipX = new bool[character.numParts];
		character.partNames[0] = "Eye_1";
		character.partPos[0] = new Vector3(-0.035f, 0.06f, 0.1f);
		character.partFlipX[0] = false;
		character.partNames[1] = "Eye_1";
		character.partPos[1] = new Vector3(0.035f, 0.06f, 0.1f);
		character.partFlipX[1] = true;
		character.partNames[2] = "Nose_1";
		character.partPos[2] = new Vector3(0f, 0.03f, 0.11f);
		character.partFlipX[2] = false;
		character.partNames[3] = "Mouth_1";
		character.partPos[3] = new Vector3(0f, 0f, 0.1f);
		character.partFlipX[3] = false;
		characters.Add(character);

		character = ScriptableObject.CreateInstance<StartCharactersClass>();
		character.id = 2;
		character.numParts = 5;
		character.partNames = new string[character.numParts];
		character.partPos = new Vector3[character.numParts];
		character.partFlipX = new bool[character.numParts];
		character.partNames[0] = "Eye_2";
		character.partPos[0] = new Vector3(-0.03f, 0.055f, 0.1f);
		character.partFlipX[0] = false;
		character.partNames[1] = "Eye_2";
		character.partPos[1] = new Vector3(0.03f, 0.055f, 0.1f);
		character.partFlipX[1] = true;
		character.partNames[2] = "Eyebrow_1";
		character.partPos[2] = new Vector3(-0.03f, 0.085f, 0.095f);
		character.partFlipX[2] = false;
		character.partNames[3] = "Eyebrow_1";
		character.partPos[3] = new Vector3(0.03f, 0.085f, 0.095f);
		character.partFlipX[3] = true;
		character.partNames[4] = "Mouth_2";
		character.partPos[4] = new Vector3(0f, 0.005f, 0.1f);
		character.partFlipX[4] = false;
		characters.Add(character);

		character = ScriptableObject.CreateInstance<StartCharactersClass>();
		character.id = 3;
		character.numParts = 3;
		character.partNames = new string[character.numParts];
		character.partPos = new Vector3[character.numParts];
		character.partFlipX = new bool[character.numParts];
		character.partNames[0] = "Eye_3";
		character.partPos[0] = new Vector3(0f, 0.06f, 0.1f);
		character.partFlipX[0] = false;
		character.partNames[1] = "Nose_2";
		character.partPos[1] = new Vector3(0f, 0.03f, 0.11f);
		character.partFlipX[1] = false;
		character.partNames[2] = "Mouth_3";
		character.partPos[2] = new Vector3(0f, 0f, 0.1f);
		character.partFlipX[2] = false;
		characters.Add(character);

		character = ScriptableObject.CreateInstance<StartCharactersClass>();
		character.id = 101;
		character.numParts = 4;
		character.partNames = new string[character.numParts];
		character.partPos = new Vector3[character.numParts];
		character.partFlipX = new bool[character.numParts];
		character.partNames[0] = "Eye_1";
		character.partPos[0] = new Vector3(-0.035f, 0.06f, 0.1f);
		character.partFlipX[0] = false;
		character.partNames[1] = "Eye_1";
		character.partPos[1] = new Vector3(0.035f, 0.06f, 0.1f);
		character.partFlipX[1] = true;
		character.partNames[2] = "Nose_2";
		character.partPos[2] = new Vector3(0f, 0.03f, 0.11f);
		character.partFlipX[2] = false;
		character.partNames[3] = "Mouth_2";
		character.partPos[3] = new Vector3(0f, 0f, 0.1f);
		character.partFlipX[3] = false;
		christmasCharacters.Add(character);

		character = ScriptableObject.CreateInstance<StartCharactersClass>();
		character.id = 102;
		character.numParts = 3;
		character.partNames = new string[character.numParts];
		character.partPos = new Vector3[character.numParts];
		character.partFlipX = new bool[character.numParts];
		character.partNames[0] = "Eye_2";
		character.partPos[0] = new Vector3(-0.03f, 0.055f, 0.1f);
		character.partFlipX[0] = false;
		character.partNames[1] = "Eye_2";
		character.partPos[1] = new Vector3(0.03f, 0.055f, 0.1f);
		character.partFlipX[1] = true;
		character.partNames[2] = "Mouth_1";
		character.partPos[2] = new Vector3(0f, 0f, 0.1f);
		character.partFlipX[2] = false;
		christmasCharacters.Add(character);

		character = ScriptableObject.CreateInstance<StartCharactersClass>();
		character.id = 103;
		character.numParts = 4;
		character.partNames = new string[character.numParts];
		character.partPos = new Vector3[character.numParts];
		character.partFlipX = new bool[character.numParts];
		character.partNames[0] = "Eye_3";
		character.partPos[0] = new Vector3(0f, 0.06f, 0.1f);
		character.partFlipX[0] = false;
		character.partNames[1] = "Eyebrow_1";
		character.partPos[1] = new Vector3(0f, 0.09f, 0.095f);
		character.partFlipX[1] = false;
		character.partNames[2] = "Nose_1";
		character.partPos[2] = new Vector3(0f, 0.03f, 0.11f);
		character.partFlipX[2] = false;
		character.partNames[3] = "Mouth_3";
		character.partPos[3] = new Vector3(0f, 0f, 0.1f);
		character.partFlipX[3] = false;
		christmasCharacters.Add(character);
	}
}
