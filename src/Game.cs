using UnityEngine;

public enum GameState { EditCharacter, ZoomedInHead, ZoomedInBody, ZoomedInLeftArm, ZoomedInRightArm, ZoomedInLegs }

public enum MenuState { None, Top }

// Sits on the "GameState" object of the game scene and holds where the player is.
public class Game : MonoBehaviour {

	public static GameState gameState = GameState.EditCharacter;
	public static MenuState menuState = MenuState.None;
	public static string editedBodyPart;

	void Start () {
		MenuScene.activeScene = "InGame";
	}
}
