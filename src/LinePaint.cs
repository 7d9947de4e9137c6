using UnityEngine;
using System.Collections.Generic;

public class LinePaint : MonoBehaviour {
	
	public Color32 color;
	private Vector2 oldP;
	private Texture2D lastTex;
	private int previousLayer = -1;
	private bool isDragging;
	private Vector2 fingerPosition;
	private int currentLayerMask;
	private CharacterAnimation charAnim;
	private Texture2D currentTexture;
	private Vector2 textureSize;

	private Dictionary<GameState, int> layerMaskForState = new Dictionary<GameState, int> (){
		{GameState.ZoomedInHead, 2048}, //Layer 11 = 2^11
		{GameState.ZoomedInBody, 1024}, //Layer 10 = 2^10
		{GameState.ZoomedInLeftArm, 256}, //Layer 8 = 2^8
		{GameState.ZoomedInRightArm, 512}, //Layer 9 = 2^9
		{GameState.ZoomedInLegs, 12288} //i.e. layers 12 and 13 = legsL = 2^12,  legsR = 2^13
	};

	private Dictionary<GameState, string> bodyPartForState = new Dictionary<GameState, string>(){
		{GameState.ZoomedInHead, "Head"},
		{GameState.ZoomedInBody, "Chest"},
		{GameState.ZoomedInLeftArm, "LeftArm"},
		{GameState.ZoomedInRightArm, "RightArm"},
		{GameState.ZoomedInLegs, "Legs"}
	};

	private Dictionary<GameState, float> maxUVForState = new Dictionary<GameState, float> (){
		{GameState.ZoomedInHead, .9f},
		{GameState.ZoomedInBody, .85f}, 
		{GameState.ZoomedInLeftArm, .83f}, 
		{GameState.ZoomedInRightArm, .83f}, 
		{GameState.ZoomedInLegs, .86f},
	};

	private Dictionary<GameState, float> minUVForState = new Dictionary<GameState, float> (){
		{GameState.ZoomedInHead, .06f},
		{GameState.ZoomedInBody, .05f}, 
		{GameState.ZoomedInLeftArm, .07f}, 
		{GameState.ZoomedInRightArm, .07f}, 
		{GameState.ZoomedInLegs, .045f},
		};

	//we set a few things up, find the character and need it for it's animator, so that needs to be setup before we can freeze it.
	void Start(){
		this.charAnim = GameObject.Find("Character").GetComponent<CharacterAnimation>();
	}

	void Update(){

		//need to make sure we aren't using other menus over this.
		if(Game.menuState != MenuState.None) {return;}
		
		//check if the player is in a state which should be painting parts of the body
		if(Game.gameState == GameState.EditCharacter || Game.gameState == GameState.ZoomedInLegs && currentLayerMask != 4096 && currentLayerMask != 8192 &&  currentLayerMask != layerMaskForState[Game.gameState] || Game.gameState != GameState.ZoomedInLegs && currentLayerMask != layerMaskForState[Game.gameState] || charAnim.isZooming){
			//if we are not in the correct state reset everything.
			oldP.y = -1;
			previousLayer=-1;
			fingerPosition = new Vector2(-1000, -1000);
			return;
		}

		//if we are not dragging, reset the code, otherwise, draw.
		if(!this.isDragging){
			oldP.y = -1;
			previousLayer=-1;
			fingerPosition = new Vector2(-1000, -1000);
			return;
		}

		DrawLine();
	}

	private void DrawLine () {

		//if finger position is invalid, tell us why.
		if(fingerPosition.x == -1000 && fingerPosition.y == -1000){
			Debug.Log ("Invalid finger position");
			return;
		}

		//Manual raycast implementation for painting.
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.mainCamera.ScreenPointToRay(fingerPosition);
        if (Physics.Raycast(ray, out hit, 10, currentLayerMask))
		{
			//retrieve the texture we are drawing to.
			if(previousLayer == -1)
			{
				currentTexture = hit.collider.renderer.material.mainTexture as Texture2D;
				textureSize = new Vector2(currentTexture.width, currentTexture.height);
			}

			//get the UV coords from the hit point
			Vector2 newPos = hit.textureCoord2;

			newPos.y = newPos.y * textureSize.y;
			
			//make sure we have an initial position.
			if(oldP.y == -1){
				oldP = newPos;
			}

			//check if the box should be going up or down.
			int multipl = 1;
			if(oldP.y > newPos.y){
				multipl = -1; //if our finger has moved down, we need to go down on the texture y.
			}

			//calculate some data to determine how much we should draw on the texture. so we don't draw the whole thing each time we update.
			int boxWidth = (int)textureSize.x; //width of our pixel array we will set.
			int boxHeight = (int)(newPos.y-oldP.y);	//height of our pixel array, does not include error fix (previous pixel repeat).
			int startPos = (int)oldP.y; //Position to start setting our pixels inside of the texture.

			if(oldP.y > newPos.y){ //if our finger went down, we have to do the positioning stuff for the down direction.
				 boxHeight = (int)(oldP.y-newPos.y);
				 startPos = (int)newPos.y;
			}

			if(boxHeight < 1){ //can't have negative sizes or 0 sizes, this is what the described "error fix" is for.
				boxHeight = 1; //so basically we press on a pixel, the difference will mean we don't have to set it again until we move.
			}

			boxHeight++;//make sure we go at least a millimetre or something.
			startPos--; 			


			//the painting area max is an offset from the uv coordinate system we are using.
			if(startPos >= maxUVForState[Game.gameState] * textureSize.y){ //so we don't draw too high on the head
				boxHeight = (int)textureSize.y - startPos - 1;
			}

			//same as the max version above.
			if(startPos <= minUVForState[Game.gameState] * textureSize.y){
				boxHeight = boxHeight + startPos;
				startPos = 0;
			}


			//Draw to the texture
			//(1) create a new array of pixels with the required color hue, this is to be applied to the texture. Length is determined by the calculateds above.
			Color[] newPixels = new Color[boxWidth * boxHeight];
			for(int i = 0; i < (boxWidth * boxHeight); i++){ 
				newPixels[i] = color;
			}

			//set the pixels
			currentTexture.SetPixels(0, startPos, boxWidth, boxHeight, newPixels);
			//update our "oldP" value.
			oldP = newPos;
			//apply the changes to the texture.
			currentTexture.Apply(false, false);
		}
		else{ //if the raycast fails because you release your finger on the body, update our state to a state we understand. 
			oldP.y = -1; 
		}
	}

	public void Drag(TFDragEvent touchEvent){
		if(touchEvent.gesture.Phase == ContinuousGesturePhase.Started){ //we have begun dragging.

			//freeze the animation in the pose for the body part the user is painting.
			charAnim.FreezeAnimationInPose(this.bodyPartForState[Game.gameState]);

			//store layer mask so we can use it between updates without having to calculate it repeatedly.
			currentLayerMask = layerMaskForState[Game.gameState];

			//because left and right legs have different layers
			//raycast against the mask of the current state first
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.mainCamera.ScreenPointToRay(touchEvent.gesture.Position);
	        if (Physics.Raycast(ray, out hit, 10, currentLayerMask)) {
				//if the raycast hits, narrow the mask to the layer that was hit so we can "filter" between different objects (left and right leg etc)
				currentLayerMask = 1 << hit.collider.gameObject.layer;
			}

			//the body part the user is currently painting is the name of the object, sans the string "Collider".
			Game.editedBodyPart = touchEvent.item.name.Remove(touchEvent.item.name.LastIndexOf('C'), 8);
			//simple variable controls
			isDragging = true;
			fingerPosition = touchEvent.gesture.StartPosition;
		}
		if(touchEvent.gesture.Phase == ContinuousGesturePhase.Updated){ //we are dragging
			isDragging = true;
			fingerPosition = touchEvent.gesture.Position; //update the position
		}else if(touchEvent.gesture.Phase == ContinuousGesturePhase.Ended){ //we have stopped dragging.
			//basically clean up and leave everything in a state where we are not painting. 
			DragEnded();
		}
	}

	public void Tap(TFTapEvent touchEvent){

		//need to make sure we aren't using other menus over this.
		if(Game.menuState != MenuState.None) {return;}

		//we don't tap. When the player painted with something it would draw a single point.
		//i.e. if the player held down a touch or mouse, that would cause a drag and a tap probably.
		if(isDragging){return;} //we stop this from happening. if we are already dragging, don't tap.
		if(charAnim.isZooming) { return;} //if we don't do this the player can paint in the background as the character model animates across the screen.
		
		//tapping works through the same retexturing code as dragging. so that functionality is repeated here.
		currentLayerMask = layerMaskForState[Game.gameState];
		fingerPosition = touchEvent.gesture.StartPosition;
		DrawLine();
		fingerPosition = new Vector2(-1000, -1000); //please dont paint anymore now that the player is done.
	}

	public void DragEnded(){
		isDragging = false; //reset variables to a state where the game doesn't think its dragging.
		fingerPosition = new Vector2(-1000, -1000);
	}
}
