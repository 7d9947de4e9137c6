using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadCharacter_StartMenu : MonoBehaviour {

	public static List<Animations3DClass> idleAnimations;
	public static List<Animations3DClass> orgIdleAnimations;
	private UserInteraction userInteraction;
	
	private int NUM_CHARACTERS = 3;
	
	private int charId;
	private int randValue;
		
	private Transform currentChar;
	private Renderer partRenderer;
	
	private StartCharactersClass character;	
	
	private bool secretButtonWasClicked;
	private int showCaseCount;	
	
	private int smallTexWidth = 256;
	private int largeTexWidth = 512;
	
	private float faceStampScale = 0.8f;
	
	void Start () {
			
		showCaseCount = StartCharacters.characters.Count -1;
		
		idleAnimations = new List<Animations3DClass>(){      
			Animation3D.CharacterIdle1Looking[0], 
			Animation3D.CharacterIdle2Scratch[0], 
			Animation3D.CharacterIdle4LegScratch, 
			Animation3D.CharacterIdle5Giggle, 
			Animation3D.CharacterIdle6WaveRHand[0], 
			Animation3D.CharacterIdle7Laugh1, 
			Animation3D.CharacterIdle9Sneeze1, 
			Animation3D.CharacterIdle10Singing1, 
			Animation3D.CharacterIdle11Dangle1, 
			Animation3D.CharacterIdle12Looking2[0], 
			Animation3D.CharacterIdle13Looking3[0], 
			Animation3D.CharacterIdle14Tiger,
			Animation3D.CharacterIdle15Boxing
		};

		orgIdleAnimations = new List<Animations3DClass>();
		foreach(Animations3DClass a in idleAnimations){
			orgIdleAnimations.Add(a);
		}
		
		DateTime dateTime = DateTime.Now;
		if(dateTime.Month == 12 && dateTime.Day >= 24 && dateTime.Day <= 31){
			StartCharacters.characters = StartCharacters.christmasCharacters;
		}
		
		for(charId = 1; charId <= NUM_CHARACTERS; ++charId){
			LoadCharacter();
		}
	}
	
	void LoadCharacter() {
		
		currentChar = GameObject.Find("friends_rig_low_" + charId).transform;	
		
		// Get one character config (and remove it from the unused array so it won't be reused the next time)
		
		if(secretButtonWasClicked){ // When secret button has been clicked, load the character we want to show of (the first in the list)
			randValue = 0;
		}else{ // Get a "normal" random character
			randValue = UnityEngine.Random.Range(0, StartCharacters.characters.Count);
		}
		
		character = StartCharacters.characters[randValue];
		StartCharacters.characters.RemoveAt(randValue);
		
		// Load textures
		LoadTextures("Head");
		LoadTextures("Body");
		LoadTextures("ArmL");
		LoadTextures("ArmR");
		LoadTextures("LegL");
		LoadTextures("LegR");		
		
		// Load face parts
		LoadFaceParts();
	}
	
	void LoadFaceParts() {
		
		// Loop through face parts
		int len = character.numParts;
		for(int i = 0; i < len; ++i){
	
			string  part = character.partNames[i];
			Vector3 pos  = character.partPos[i];
			bool    flip = character.partFlipX[i];
			
			string path = "Prefabs/" + part;
			
			GameObject g = Instantiate(Resources.Load(path)) as GameObject;
			g.name = part;
			
			DestroyImmediate(g.rigidbody);
			DestroyImmediate(g.collider);
			
			//Boosting rendering queue on face particles. Not sure how it helps but it seems to give better results with the outline.
			g.renderer.material.renderQueue = 3000;
			
			g.GetComponent<FaceStampPaint>().flipX = flip;
			g.GetComponent<FaceStampPaint>().maxMaxQuads = 90;
			g.GetComponent<FaceStampPaint>().minMaxQuads = 36;
			g.GetComponent<FaceStampPaint>().Setup();

			g.GetComponent<FaceStampPaint>().selectedCamera = Camera.main;
			g.transform.parent = currentChar.FindChild("RIG/BIND/spine1_JNT/spine2_JNT/spine3_JNT/head_JNT");
			g.transform.localPosition = pos;
			
			g.GetComponent<FaceStampPaint>().currentCollider = currentChar.FindChild("GEO/LOW/Head_LOW").collider;
			g.GetComponent<FaceStampPaint>().currentLayer = currentChar.FindChild("GEO/LOW/Head_LOW").gameObject.layer;
			
			g.GetComponent<FaceStampPaint>().decalScale *= faceStampScale;
			g.GetComponent<FaceStampPaint>().meshOffset = 0.001f;
			
			g.GetComponent<FaceStampPaint>().CreateMesh();			
		}		
	}
	
	void LoadTextures(string part){
		
		partRenderer = currentChar.FindChild("GEO/LOW/" + part + "_LOW").renderer;
		
		// Load decal
		Texture2D tex = Resources.Load("Textures/Characters/Char" + character.id + "_" + part + "_paint") as Texture2D;
		partRenderer.material.SetTexture("_MainTex", tex);
		
		// Load stamp mask
		tex = Resources.Load("Textures/Characters/Char" + character.id + "_" + part + "_stamps") as Texture2D;
		partRenderer.material.SetTexture("_Current", tex);
	}
	
	
	void UnloadTextures(string part){
		
		partRenderer = currentChar.FindChild("GEO/LOW/" + part + "_LOW").renderer;
		partRenderer.material.SetTexture("_MainTex", null);
		partRenderer.material.SetTexture("_Current", null);
		Resources.UnloadUnusedAssets(); 	
	}
	
	void UnloadFaceParts(string theTag) {
		GameObject[] listOfFaceObjects = GameObject.FindGameObjectsWithTag(theTag);
		foreach(GameObject obj in listOfFaceObjects){
			DestroyImmediate(obj);
		}
	}	
	
	void HiddenButtonClicked(){
		// Set settings
		secretButtonWasClicked = true;
		
		// Unload face parts
		UnloadFaceParts("Eye");
		UnloadFaceParts("Mouth");
		UnloadFaceParts("Nose");
		UnloadFaceParts("Eyebrow");

		// Unload and reload characters
		for(charId = 1; charId <= NUM_CHARACTERS; ++charId){
			// Reload characters if we've run out, this is ment for debugging, lets us re-random the same characters.
			if(StartCharacters.characters.Count <= 0){
				Camera.main.GetComponent<StartCharacters>().Awake();
			}
			
			// Get current character
			currentChar = GameObject.Find("friends_rig_low_" + charId).transform;	
			
			// Unload and load textures for all the different parts
			UnloadTextures("Head");
			UnloadTextures("Body");
			UnloadTextures("ArmL");
			UnloadTextures("ArmR");
			UnloadTextures("LegL");
			UnloadTextures("LegR");
			LoadCharacter();
		}
		
		secretButtonWasClicked = false;
	}	
}
