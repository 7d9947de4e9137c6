/*
 * Base component for dragging a stamp over the zoomed-in character. A drag offsets the touch point
 * 120 pixels upward and raycasts it against the layers for the current zoom state; once a collider
 * is hit, each new point is handed to CheckRange. The first gesture freezes the character's
 * animation in the pose for that body part. EndGesture, DragEnded and CheckRange are empty virtual
 * hooks for derived classes, and the gesture state fields are public.
 */
using UnityEngine;
using System.Collections.Generic;

public class StampPaintBase : MonoBehaviour
{
	public Vector2 fingerPosition;
	public Vector2 previousPosition;
	public float dragOffset = 120;
	public float decalRotation;
	public float decalScale;
	public Collider currentCollider;
	public Collider previousCollider;
	public Camera selectedCamera;
	public int currentLayerMask;
	public int currentLayer;
	public bool isDragging;
	public bool isScaling;
	public bool isRotating;

	public CharacterAnimation charAnim;
	public bool flipX;
	
	/// <summary>
	/// Bitmasks: head 2048 is layer 11, body 1024 is layer 10, the arms 256 and 512 are layers 8
	/// and 9, and legs 12288 covers layers 12 and 13.
	/// </summary>
	public Dictionary<GameState, int> layerMaskForState = new Dictionary<GameState, int> 
	{
		{GameState.ZoomedInHead, 2048},
		{GameState.ZoomedInBody, 1024},
		{GameState.ZoomedInLeftArm, 256},
		{GameState.ZoomedInRightArm, 512},
		{GameState.ZoomedInLegs, 12288}
	};
	
	public Dictionary<GameState, string> bodyPartForState = new Dictionary<GameState, string> 
	{
		{GameState.ZoomedInHead, "Head"},
		{GameState.ZoomedInBody, "Chest"},
		{GameState.ZoomedInLeftArm, "LeftArm"},
		{GameState.ZoomedInRightArm, "RightArm"},
		{GameState.ZoomedInLegs, "Legs"}
	};
	
	public Dictionary<GameState, float> originalScaleForState = new Dictionary<GameState, float>
	{
		{GameState.ZoomedInHead, 0.06f},
		{GameState.ZoomedInBody, 0.06f},
		{GameState.ZoomedInLeftArm, 0.015f},
		{GameState.ZoomedInRightArm, 0.015f},
		{GameState.ZoomedInLegs, 0.015f}
	};
	
	public Dictionary<GameState, float> maxScaleForState = new Dictionary<GameState, float>
	{
		{GameState.ZoomedInHead, 1.2f},
		{GameState.ZoomedInBody, 1.1f},
		{GameState.ZoomedInLeftArm, 1.3f},
		{GameState.ZoomedInRightArm, 1.3f},
		{GameState.ZoomedInLegs, 1.3f}
	};
	
	public Dictionary<GameState, float> minScaleForState = new Dictionary<GameState, float> 
	{
		{GameState.ZoomedInHead, 0.45f},
		{GameState.ZoomedInBody, 0.4f},
		{GameState.ZoomedInLeftArm, 0.7f},
		{GameState.ZoomedInRightArm, 0.7f},
		{GameState.ZoomedInLegs, 0.7f}
	};

	void Start()
	{
		Setup();
	}
	
	public void Setup()
	{
		selectedCamera = Camera.main;
		if(GameObject.Find("Character") != null)
			charAnim = GameObject.Find("Character").GetComponent<CharacterAnimation>();
	}
	
	public void ShouldFlipX(bool shouldFlip)
	{
		flipX = shouldFlip;
	}
	
	//----------------------------------------
	// TF GESTURE METHODS
	//----------------------------------------
	public void DragStarted(Vector2 position)
	{
		if(isDragging)
			return;

		// Layer 18 lies outside every mask above, so rays using those masks never hit this object.
		gameObject.layer = 18;
		// The indexer throws KeyNotFoundException when the game is not in one of the five zoom
		// states.
		currentLayerMask = layerMaskForState[Game.gameState];
		currentLayer = 0;
		currentCollider = null;
		
		fingerPosition = position + new Vector2(0, dragOffset);
		previousPosition = fingerPosition;
		
		// Called before isDragging is set, because BeginGesture only freezes the pose when no
		// gesture flag is on.
		BeginGesture();
		
		isDragging = true;
	}
	
	public void LongPress(TFLongPressEvent touchEvent)
	{
		
	}
	
	public void Drag(TFDragEvent touchEvent)
	{	
		if(touchEvent.gesture.Phase == ContinuousGesturePhase.Started)
		{
			// A drag that starts while scaling or rotating is ignored until the next start.
			if(!isScaling && !isRotating)
			{
				previousPosition = touchEvent.gesture.Position + new Vector2(0, dragOffset);
				BeginGesture();
				isDragging = true;
			}
			else
			{
				isDragging = false;
			}
		}
		// The position keeps accumulating deltas even while not dragging.
		if(touchEvent.gesture.Phase == ContinuousGesturePhase.Updated)
			previousPosition = previousPosition + touchEvent.gesture.DeltaMove;
		
		if(!isDragging)
			return;
		
		if(touchEvent.gesture.Phase == ContinuousGesturePhase.Updated)
		{
			Vector2 newPos = previousPosition;
			
			isDragging = true;	
			
			// The first hit locks the collider and layer for the rest of the drag; only
			// DragStarted clears them.
			if(currentCollider == null)
			{
				Ray ray = selectedCamera.ScreenPointToRay(newPos);
				Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
				RaycastHit hit = new RaycastHit();
				// Rays reach 10 units and test only the current zoom state's layers; a miss leaves
				// the collider unset, so the next update tries again.
				if(Physics.Raycast(ray.origin, ray.direction, out hit, 10, currentLayerMask))
				{
					currentLayer = hit.collider.gameObject.layer;
					currentCollider = hit.collider;
				
					CheckRange(newPos);
				}
			}
			else
			{
				CheckRange(newPos);	
			}
			
			fingerPosition = newPos;
		}
		else if(touchEvent.gesture.Phase == ContinuousGesturePhase.Ended)
		{
			// The last accumulated point becomes the final position before EndGesture runs.
			fingerPosition = previousPosition;
			isDragging = false;
			
			EndGesture();
		}
	}
	
	public void Pinch(TFPinchEvent touchEvent)
	{
		
	}
	
	public void Twist(TFTwistEvent touchEvent)
	{

	}
	
	//----------------------------------------
	// CHILD METHODS
	//----------------------------------------
	public virtual void EndGesture()
	{
		
	}
	
	public virtual void DragEnded()
	{
		
	}
	
	public void BeginGesture()
	{
		if(!isDragging && !isRotating && !isScaling)
		{
			charAnim.FreezeAnimationInPose(bodyPartForState[Game.gameState]);
		}
	}
	
	/// <summary>
	/// Runs for every updated point once a collider is locked, including the point of the first
	/// hit.
	/// </summary>
	public virtual void CheckRange(Vector2 newPos)
	{
		
	}
}
