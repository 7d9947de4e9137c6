/*
 * Drives drag-and-drop for a pickable 2D object. MouseDown detaches it from any Container and,
 * unless movement is disabled, lifts its renderers to a drag layer and switches off colliders of
 * containers it cannot target. MouseDrag moves it under the pointer, clamped to the camera view,
 * and reports hovered target containers. MouseUp freezes it or lets it fall, hands it to a
 * matching Container, and restores the containers switched off earlier. Sorting orders come from
 * how low the object, or the floor under it, sits on screen.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections;
using System.Collections.Generic;
using System;
namespace Zalmera
{
/// <summary>
/// A Container is accepted only when its tagName appears in targetContainers; values after NONE
/// continue from 11.
/// </summary>
public enum TagName {
	S_E=0,
	BOWL=1,
	PAN=2,
	P_GAS=3,
	M_Q=4,
	P_P=5,
	BOARD=6,
	SALAD_BOWL=7,
	TANK=8,
	SLIME_TANK=9,
	NONE=10,
	CharMouth, CharHat, CharHandL, CharHandR, CharFeet, CharOutfit, Perne, PerneRight, Suitcase, PhoneHolder, MopCont, Mop, MopClean, DND, SpiderWeb, Plate, Glass, DishStack, CollectFood, HammerWCM, HammerHG, Aspirator}
;

	/// <summary>
	/// Awake fetches all three components without null checks; the box collider becomes a trigger
	/// that drives landing detection in OnTriggerStay2D.
	/// </summary>
	[RequireComponent(typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(BoxCollider2D))]
	public class PickController : MonoBehaviour
	{
		/// <summary>
		/// Every callback that is raised is null-checked first, so any may stay unassigned; the
		/// CollHit ones only receive containers whose tag is listed in targetContainers.
		/// </summary>
		public Action<Container> OnMouseUpCollHit;
		public Action<Container> OnMouseDragCollHit;
		public Action OnMouseDragNoCollHit;
		public Action OnMouseDown;
		public Action OnMouseUp;
		public Action OnMouseDrag;
        public Action<Collider2D>  OnGround;
        public Action<Collision2D> OnHitGround;
		public Action OnReset;
		public Action OnSelfDestroy;
		public Action<Container> OnWasAccepted;
		public Action<Container> OnWasRemoved;
		public Action<Container> OnWasDiscarded;

		public bool IsCharacter;
		/// <summary>
		/// True makes SetSpritesSortingOrders sort by the object's own lower bound instead of
		/// raycasting for a floor; MouseDrag clears it and MouseUp sets it from an L_FREEZE overlap
		/// test.
		/// </summary>
		public bool onFreezeLayer{ get; set; }
		public bool isParentObject=true;
		public bool disableMove;
		public bool isBall;
		/// <summary>
		/// When set, MouseUp leaves isKinematic alone even after landing on a freeze collider.
		/// </summary>
		public bool hasForce;
		public bool SortingOrderOnStart;
		/// <summary>
		/// Ceiling for fingerOffset, the upward lift added to non-character objects while dragging.
		/// </summary>
		public float pickupOffset= 1f;
		public bool enableGoToScene = true;
		public AudioClip PickupSound;
		public AudioClip DropSound;

		private string PickupSoundName;
		private string DropSoundName;
		public List<TargetContainer> targetContainers;
		/// <summary>
		/// Containers whose box collider NonTaggedContainers(true) switched off;
		/// NonTaggedContainers(false) re-enables exactly these.
		/// </summary>
		public List<Container> tempContainers{get;set;}

		
		public SpriteRenderer[] SpritesObj{ get; set; }
		public OverriderSortOrder[] OverWrite{ get; set; }
		public SpriteRenderer MainSprite;
		public LayerMask interactLayers;
		public LayerMask ignoredColliders;
		public Rigidbody2D RigidbodyObj{ get; set; }
		public PolygonCollider2D PolyColliderObj{ get; set; }
		public BoxCollider2D BoxColliderObj{ get; set; }
		/// <summary>
		/// Lowest y among the polygon collider's points plus its offset; e.g. points at y -1 and
		/// 0.5 with offset 0.2 give -0.8.
		/// </summary>
		public float PolyCollBasePoint{ get; set; }

		private Vector2 boundsMin;
		private Vector2 boundsMax;
		private RaycastHit2D floor;
		private Vector3 clickOffset;
		private float fingerOffset;
		private int autoLayerOrder;
		private RaycastHit2D hitTarget;
		/// <summary>
		/// Sprite extents relative to the transform: x = right edge offset, y = left edge offset, z
		/// = top offset, w = bottom offset, as built by CalculateSpritesBound.
		/// </summary>
		private Vector4 spritesBound;
		
		public bool checkTrigger;
		/// <summary>
		/// Ramps to 1 at deltaTime*10 per drag frame; fingerOffset only starts growing once it
		/// reaches 1.
		/// </summary>
		private float delayTimeOffset;
		/// <summary>
		/// Reset on each grab so the drop sound plays at most once per release across the trigger
		/// and collision handlers.
		/// </summary>
		private bool oneTimeSound;
		private OverriderSortOrder[] allOverWriters;
		private Renderer[] allRenderers;

		[System.Serializable]
		public class TargetContainer
		{
			public TagName tagName;
			/// <summary>
			/// When true, MouseUp still raises OnMouseUpCollHit for this tag but does not hand the
			/// object to the container.
			/// </summary>
			public bool onlyDetectHover;
		}

		#region Monobehaviour
		void Awake ()
		{
			checkTrigger = false;
			//Obtener  referencias
			RigidbodyObj = GetComponent<Rigidbody2D> ();
			PolyColliderObj = GetComponent<PolygonCollider2D> ();
			BoxColliderObj = GetComponent<BoxCollider2D> ();

			SpritesObj = GetComponentsInChildren<SpriteRenderer> (true);
			// Starts kinematic; only MouseUp off a freeze collider, a non-freeze landing or the
			// water launch make it dynamic, and then gravityScale 12 applies.
			RigidbodyObj.isKinematic = true;
			RigidbodyObj.fixedAngle = true;
			RigidbodyObj.gravityScale = 12f;
			RigidbodyObj.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
			BoxColliderObj.isTrigger = true;


			IgnoredColliders ();

			if (PolyColliderObj != null) {
				//Obtenemos el punto mas bajo en base al poligon collider
				PolyCollBasePoint = Mathf.Infinity;
				foreach (Vector2 p in PolyColliderObj.points) {
					if (p.y < PolyCollBasePoint) {
						PolyCollBasePoint = p.y;
					}
				}
				PolyCollBasePoint += PolyColliderObj.offset.y;
			}

			if (SortingOrderOnStart) {
				onFreezeLayer = true;
				SetSpritesSortingOrders ();
			}

			// Without a DropSound clip DropSoundName stays null, which is fine because each
			// drop-sound call also checks DropSound.
			PickupSoundName = "General Pickup Sound 1";
			if (PickupSound != null) {
				PickupSoundName = PickupSound.name;
			}

			if (DropSound != null) {
				DropSoundName = DropSound.name;
			}
		}

		void OnEnable ()
		{
			// Repeats the ignore pass on every enable, since the set of active Collider-tagged
			// objects it scans can differ from Awake.
			IgnoredColliders ();
		}
		#endregion
		#region Methods

		void OnDrawGizmosSelected ()
		{
			gameObject.layer = LayerMask.NameToLayer ("L_PICK");
		}

		public void MouseDown ()
		{

			StopCoroutine ("YMoveChar");
			allRenderers = GetComponentsInChildren<Renderer>(true);
			oneTimeSound = false;



			// Lets the owning Container run Remove while this object is still its child.
			if (transform.parent != null && transform.parent.GetComponent<Container> () != null) {
				transform.parent.GetComponent<Container> ().Remove (this);
			}
			if (!disableMove) {
				
				if(!IsCharacter){
					foreach (Renderer r in allRenderers){
						r.sortingLayerName = "S_DRAG";
					}
				}

				fingerOffset = 0;
				delayTimeOffset = 0;
				spritesBound = CalculateSpritesBound ();	

				RigidbodyObj.isKinematic = true;
				// Detached so the drag moves it in world space; SetSpritesSortingOrders may
				// reparent it onto a floor on release.
				transform.SetParent (null);
				if(IsCharacter){
					transform.localScale = Vector3.one;
				}

				// Keeps the grab point fixed: object at (2,1) and pointer at (2.5,0.5) give an
				// offset of (-0.5,0.5).
				clickOffset = (Vector2)transform.position - Utilities.MousePosition;

				// Non-target containers lose their colliders for the drag, so the L_INTERACT ray
				// can only hit valid targets.
				NonTaggedContainers (true);
			}

			if (!IgnoreSounds)
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, PickupSoundName);


			if (OnMouseDown != null)
				OnMouseDown ();

            SetSoundPositionZ();
        }

		/// <summary>
		/// Drag this instance.
		/// </summary>
		public void MouseDrag ()
		{
			/// show Go To scene sprites
			if (enableGoToScene) {				
				// Highlights only the first active go-to-scene button within one unit of the
				// pointer, measured in the button's own z plane.
				foreach (ButtonGoToScene boton in GameManager.Instance.buttons) {
					if (!boton.gameObject.activeInHierarchy) {
						continue;
					}
					Vector3 pos = InputManager.Instance.GetMousePosition;
					pos.z = boton.transform.position.z;
					float distance = Vector3.Distance (boton.transform.position, pos);
					if (distance < 1f) {						
						boton.Over ();
						break;
					}
				}
			}


			onFreezeLayer = false;
			if (!disableMove) {
				
				// At 60 fps each frame adds about 0.17, so after roughly six frames the lift
				// begins and climbs at the same rate up to pickupOffset.
				delayTimeOffset = Mathf.Clamp (delayTimeOffset + (Time.deltaTime * 10), 0f, 1f);
				if (IsCharacter == false && delayTimeOffset == 1) {
					fingerOffset = Mathf.Clamp (fingerOffset + (Time.deltaTime * 10), 0, pickupOffset);
				}
				MoveObject (Utilities.MousePosition.x, Utilities.MousePosition.y);
				if(IsCharacter){
					SetSpritesSortingOrders ();
				}
				// Kept in a field because MouseUp acts on the hit from the last drag frame.
				hitTarget = Utilities.Ray2DCustom ((LayerMask)LayerMask.GetMask (new string[]{ "L_INTERACT" }), transform.position);

				// If OnMouseDragCollHit is unassigned, OnMouseDragNoCollHit fires even while over
				// a container; a hit on an unlisted container raises neither.
				if (targetContainers.Count > 0) {
					if (hitTarget.collider != null && OnMouseDragCollHit != null) {
						Container cont = hitTarget.transform.GetComponent<Container> ();
						if (cont != null) {
							if (DoeasTargetContainersContainThis (cont.tagName)) {
								OnMouseDragCollHit (cont);
							}
						}
					} else if (OnMouseDragNoCollHit != null) {
						OnMouseDragNoCollHit ();
					}
				}
			}
			if (OnMouseDrag != null)
				OnMouseDrag ();
			
			EventsManager.Instance.TriggerCurrentPickedObj (this);
		}

		public void MouseUp ()
		{

			if(IsCharacter){
				transform.localScale = Vector3.one;
			}

			if (!disableMove) {

				if (isParentObject) {
					// Probes L_FREEZE at the bottom-center of the polygon bounds: a hit keeps it
					// kinematic and frozen in place, no hit makes it dynamic so it falls.
					Vector2 pos = PolyColliderObj.bounds.center - new Vector3(0f,PolyColliderObj.bounds.extents.y);
					Collider2D freezeCollider = Physics2D.OverlapPoint (pos, LayerMask.GetMask (new string[]{ "L_FREEZE" }));
					if(!hasForce){
						RigidbodyObj.isKinematic = freezeCollider != null;
					}
					onFreezeLayer = freezeCollider != null;	
				}



				RigidbodyObj.velocity = Vector2.zero;
				SetSpritesSortingOrders ();
				// Arms OnTriggerStay2D to detect the landing; a container accepting the object
				// disarms it again below.
				checkTrigger = true;

				//Check if it has a target container
				if (hitTarget.collider != null && targetContainers.Count > 0) {
					Container cont = hitTarget.transform.GetComponent<Container> ();
					if (cont != null) {
						if (DoeasTargetContainersContainThis (cont.tagName)) {
							if (OnMouseUpCollHit != null) {
								OnMouseUpCollHit (cont);
							}

							if (!OnlyDetectHover (cont.tagName)) {
								cont.Receive (this);
								checkTrigger = false;
							}
						}
					}
				}

				NonTaggedContainers (false);
			}

			if (OnMouseUp != null)
				OnMouseUp ();
			EventsManager.Instance.TriggerCurrentReleasedObj (this);

			SetSoundPositionZ ();
		}

		void OnTriggerStay2D (Collider2D coll)
		{
			if (!checkTrigger) {
				return;
			}

			// The first trigger-stay frame with zero vertical speed counts as landed, and clearing
			// checkTrigger limits that to once per release.
			if (RigidbodyObj.velocity.y == 0f) {
				checkTrigger = false;
				if (!oneTimeSound) {
					oneTimeSound = true;
					
					if (!IgnoreSounds && DropSound != null)
						SoundManager.Instance.Play (SoundManager.SoundType.Effect, DropSoundName);
				}

				if (OnGround != null)
					OnGround (coll);
			}
		}

		void OnCollisionEnter2D (Collision2D coll)
		{
			OverriderSortOrder overrider = coll.gameObject.GetComponent<OverriderSortOrder> ();
			if (overrider != null) {
				SetSortingOrderTo (overrider.sortingOrder, "S_PICK");
			}

            //If its not a rolling ball stop the movement on the collider
            if (!isBall)
            {
	            RigidbodyObj.isKinematic = true;	
            }

            if (coll.gameObject.tag == "Collider")
            {
            	if (!oneTimeSound) {
            		oneTimeSound = true;
            		if (!IgnoreSounds && DropSound != null)
						SoundManager.Instance.Play (SoundManager.SoundType.Effect, DropSound.name);
				}
            	// leftwater launches with force (500, 900) and rightwater with (-500, 900), since
            	// dir multiplies -500.
            	if (coll.transform.name.Equals ("leftwater")) {
					StartCoroutine (YMoveChar (-1));
				} else if (coll.transform.name.Equals ("rightwater")) {
					StartCoroutine (YMoveChar (1));
				}
				if (coll.transform.name.Equals ("wateredge") && GetComponent<CharController> () != null) {
					SoundManager.Instance.Play (SoundManager.SoundType.Effect, "jump in water");
				}
				if (OnHitGround != null)
				OnHitGround (coll);
			}
		}

		IEnumerator YMoveChar (float dir)
		{
			float timer = 0;
			// Makes the body dynamic and applies one force on the first frame, then ends.
			transform.GetComponent<Rigidbody2D> ().isKinematic = false;
			transform.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-500 * dir, 900));
				yield return null;


		}





		public void TriggerWasAccepted (Container container)
		{
			SetSoundPositionZ ();

			if (OnWasAccepted != null)
				OnWasAccepted (container);
		}

		public void TriggerWasRemoved (Container container)
		{
			if (OnWasRemoved != null)
				OnWasRemoved (container);
		}

		public void TriggerWasDiscarded (Container container)
		{
			// Lifts an object resting near its base point: with base 0 and y 0.05 the gap 0.05 is
			// under 0.1, so y moves by 0 + 0.2 to 0.25.
			float offsetFly = 0.2f;
			if (transform.position.y - PolyCollBasePoint < 0.1f) {
				transform.position += new Vector3 (0, PolyCollBasePoint + offsetFly, 0);
			}


			SetSpritesSortingOrders ();

			SetSoundPositionZ ();

			if (OnWasDiscarded != null)
				OnWasDiscarded (container);
		}

		public void EnablePick ()
		{
			Collider2D[] allColl = GetComponents<Collider2D> ();
			foreach (Collider2D c in allColl) {
				c.enabled = true;
			}
		}

		public void DisablePick ()
		{
			// Kinematic first, so the object does not fall while its colliders are off.
			RigidbodyObj.isKinematic = true;
			Collider2D[] allColl = GetComponents<Collider2D> ();
			foreach (Collider2D c in allColl) {
				c.enabled = false;
			}
		}

		public void SelfDestroy ()
		{
			// Listeners run before the hidden containers are restored and before Destroy, which
			// Unity carries out at the end of the frame.
			if (OnSelfDestroy != null)
				OnSelfDestroy ();
			
			if (gameObject != null) {
				if(!notAbleToHideContainersWhenDestroyed){
					NonTaggedContainers (false);
				}
				Destroy (gameObject);
			}
		}

		public void SetSoundPositionZ ()
		{
			
			AudioController[] allAudios = GetComponentsInChildren<AudioController> ();
			foreach (AudioController a in allAudios) {
				a.transform.position = new Vector3 (a.transform.position.x, a.transform.position.y, Camera.main.transform.position.z);
			}
		}


		/// <summary>
		/// Este metodo hace el calculo de los order sprites vs el resto de la escena
		/// </summary>
		/// <param name="setOnFreezeLayer">If set to <c>true</c> set on freeze layer.</param>
		public void SetSpritesSortingOrders (bool setOnFreezeLayer = false)
		{
			// Every renderer and overrider is moved to S_PICK first; only the order number depends
			// on the branch below.
			allOverWriters = GetComponentsInChildren<OverriderSortOrder> (true);
			allRenderers = GetComponentsInChildren<Renderer>(true);
			foreach(Renderer r in allRenderers){
				r.sortingLayerName = "S_PICK";
			}
			foreach(OverriderSortOrder overwr in allOverWriters){
				overwr.sortingLayerName = OverriderSortOrder.sortNameType.S_PICK;
			}

			if (PolyColliderObj != null) {
				boundsMin = PolyColliderObj.bounds.min;
				boundsMax = PolyColliderObj.bounds.max;
			}
				
			if (setOnFreezeLayer) {
				onFreezeLayer = true;
			}



			// Order = (1 - viewport y of the lowered bottom) * 1000, so lower objects draw on top:
			// a bottom at viewport y 0.25 gives 750. Without a polygon collider, boundsMin keeps
			// its previous value.
			if (onFreezeLayer) {
				boundsMin -= new Vector2 (0f, MenuCanvas.Instance.bonusHeight);
				autoLayerOrder = (int)((1 - Camera.main.WorldToViewportPoint (boundsMin).y) * 1000);
				foreach(Renderer r in allRenderers){
					r.sortingOrder = autoLayerOrder;
				}
				foreach (OverriderSortOrder overwr in allOverWriters) {
					overwr.sortingOrder = autoLayerOrder;
				}

				Debug.DrawLine (boundsMin, boundsMin, Color.yellow, 1f);
			} else {
				RaycastHit2D hitL;
				RaycastHit2D hitR;
				bool isUpSide = false;

				// Below world y 0 the rays go up, otherwise down, from the bounds' min and max
				// corners.
				if (transform.position.y + PolyCollBasePoint < 0) {
					isUpSide = true;
					hitL = Utilities.Ray2DCustomUp (interactLayers, boundsMin);
					hitR = Utilities.Ray2DCustomUp (interactLayers, boundsMax);
				} else {
					hitL = Utilities.Ray2DCustomDown (interactLayers, boundsMin);
					hitR = Utilities.Ray2DCustomDown (interactLayers, boundsMax);
				}


				// Both rays must hit; otherwise the order and parent stay unchanged.
				if (hitL.collider != null && hitR.collider != null) {
					Transform cacheTransform = null;
					OverriderSortOrder overwriteL = hitL.collider.GetComponent<OverriderSortOrder> ();
					OverriderSortOrder overwriteR = hitR.collider.GetComponent<OverriderSortOrder> ();
					if (overwriteL != null || overwriteR != null) {
						if (overwriteL != null) {
							autoLayerOrder = overwriteL.sortingOrder;
							cacheTransform = hitL.transform;
						} else if (overwriteR != null) {
							autoLayerOrder = overwriteR.sortingOrder;
							cacheTransform = hitR.transform;
						}
					} else {
						Vector2 hitPointL = hitL.point;
						Vector2 hitPointR = hitR.point;
						hitPointL -= new Vector2 (0f, MenuCanvas.Instance.bonusHeight);
						hitPointR -= new Vector2 (0f, MenuCanvas.Instance.bonusHeight);

						// Same formula as the freeze branch, with the smaller order winning: left
						// hit at viewport 0.4 gives 600, right at 0.3 gives 700, so 600 and the
						// left collider become the parent.
						int sortingOrder = (int)((1 - Camera.main.WorldToViewportPoint (hitPointL).y) * 1000);
						int sortingOrderR = (int)((1 - Camera.main.WorldToViewportPoint (hitPointR).y) * 1000);
						if (sortingOrder < sortingOrderR) {
							autoLayerOrder = sortingOrder;
							cacheTransform = hitL.transform;

						} else {
							autoLayerOrder = sortingOrderR;
							cacheTransform = hitR.transform;
						}

					}

					foreach (Renderer r in allRenderers) {
						r.sortingOrder = autoLayerOrder;
					}
					foreach (OverriderSortOrder overwr in allOverWriters) {
						overwr.sortingOrder = autoLayerOrder;
					}

					transform.SetParent (cacheTransform);
					if (isUpSide) {
						transform.position = new Vector3 (transform.position.x, cacheTransform.transform.position.y + transform.position.y+0.5f, transform.position.z);
					}
					// Restacks every child of the new parent in depth, including this object:
					// order 600 puts child 0 at z -600, child 1 at -600.1.
					for (int i = 0; i < cacheTransform.childCount; i++) {
						cacheTransform.GetChild (i).position = new Vector3 (cacheTransform.GetChild (i).position.x, cacheTransform.GetChild (i).position.y, -autoLayerOrder - (i * 0.1f));
						
					}
					// Audio children return to camera depth after the depth restack.
					AudioController[] allAudios = GetComponentsInChildren<AudioController> ();
					foreach (AudioController a in allAudios) {
						a.transform.position = new Vector3 (a.transform.position.x, a.transform.position.y, Camera.main.transform.position.z);
						
					}

					Debug.DrawLine (boundsMin, hitL.point, Color.yellow, 1f);
					Debug.DrawLine (boundsMax, hitR.point, Color.yellow, 1f);
				}
			}
		}

		public void RecalculateBounds ()
		{
			spritesBound = CalculateSpritesBound ();
		}

		public void SetSortingOrderTo (int SortingNr, string sortingLayer = "S_PICK")
		{
			allOverWriters = GetComponentsInChildren<OverriderSortOrder> (true);
			allRenderers = GetComponentsInChildren<Renderer>(true);
			foreach(Renderer r in allRenderers){
				r.sortingOrder = SortingNr;
				r.sortingLayerName = sortingLayer;
			}

			foreach (OverriderSortOrder overwr in allOverWriters) {
				overwr.sortingOrder = SortingNr;
				// sortingLayer must exactly match a sortNameType name, or Enum.Parse throws
				// ArgumentException.
				overwr.sortingLayerName = (OverriderSortOrder.sortNameType)Enum.Parse(typeof(OverriderSortOrder.sortNameType), sortingLayer);
			}

		}

		private Vector3 MoveBetweenBounds (float moveX, float moveY)
		{
			float boundsX = transform.position.x + spritesBound.x;
			float boundsY = transform.position.y + spritesBound.w;
			float boundsW = transform.position.x + spritesBound.y;
			float boundsZ = transform.position.y + spritesBound.z;

			float bonusHeight = 0f;

			if (!IsCharacter) {
				bonusHeight = MenuCanvas.Instance.bonusHeight;
			}

			// Clamps so the sprites stay in view: with the camera spanning x -5..5 and sprites
			// reaching 1 to each side, x is limited to -4..4; non-characters also keep clear of
			// bonusHeight at the bottom.
			return new Vector3 (Mathf.Clamp (moveX, Camera2D.Instance.TopLeft.x - spritesBound.y, Camera2D.Instance.TopRight.x - spritesBound.x),
				                      Mathf.Clamp (moveY, Camera2D.Instance.BottomLeft.y + bonusHeight - spritesBound.w, Camera2D.Instance.TopLeft.y - spritesBound.z),
				                      0f);
		}

		private void IgnoredColliders ()
		{
			List<int> layers = new List<int> ();
			List<Collider2D> obsToAdd = new List<Collider2D> ();

			// Scans user layers 8 and up; Log2 turns a set bit back into its index, e.g. 512 gives
			// 9.
			for (int i = 8; i < 32; i++) {
				int layer = 1 << i;
				int masked = ignoredColliders.value & layer;
				if (masked == layer) {

					layers.Add ((int)Math.Log (layer, 2));
				}
			}

			// Collects active Collider-tagged objects on those layers; each then stops colliding
			// with this polygon collider.
			foreach (int i in layers) {
				foreach (GameObject ob in GameObject.FindGameObjectsWithTag("Collider")) {
					if (ob.gameObject.layer == i && ob.gameObject.activeSelf) {
						obsToAdd.Add (ob.gameObject.GetComponent<Collider2D> ());
					}	
				}
			}

			foreach (Collider2D ob in obsToAdd) {
				

				Physics2D.IgnoreCollision (PolyColliderObj, ob, true);
			}


		}

		/// <summary>
		/// Metodo para calcular el espacio ocupado por sprites de este jugador
		/// </summary>
		public Vector4 CalculateSpritesBound ()
		{
			// Only enabled renderers on active children count; with none, the sentinels remain and
			// the offsets come out near ±99999.
			Vector4 objLimits = new Vector4 (-99999, -99999, 99999, 99999);
			foreach (SpriteRenderer u in GetComponentsInChildren<SpriteRenderer> ()) {
				if (u.enabled) {
					if (u.bounds.max.x > objLimits.x) {
						objLimits = new Vector4 (u.bounds.max.x, objLimits.y, objLimits.z, objLimits.w);
					}
					if (u.bounds.max.y > objLimits.y) {
						objLimits = new Vector4 (objLimits.x, u.bounds.max.y, objLimits.z, objLimits.w);
					}
					if (u.bounds.min.x < objLimits.z) {
						objLimits = new Vector4 (objLimits.x, objLimits.y, u.bounds.min.x, objLimits.w);
					}
					if (u.bounds.min.y < objLimits.w) {
						objLimits = new Vector4 (objLimits.x, objLimits.y, objLimits.z, u.bounds.min.y);
					}

				}
			}
			float limUp = objLimits.y - transform.position.y;
			float limDown = objLimits.w - transform.position.y;
			float limLeft = objLimits.x - transform.position.x;
			float limRight = objLimits.z - transform.position.x;


			return new Vector4 (limLeft, limRight, limUp, limDown);
		
		}

		private void SetCollidersState(bool state){
			if(BoxColliderObj!=null){
				BoxColliderObj.enabled = state;
			}
			if(PolyColliderObj!=null){
				PolyColliderObj.enabled = state;
			}
		}

		#endregion
		#region Move Up/Down


		/// <summary>
		/// mueve el objeto dentro de los limites
		/// </summary>
		/// <param name="moveX">Mouse axis x.</param>
		/// <param name="moveY">Mouse axis y.</param>
		private void MoveObject (float moveX, float moveY)
		{
			moveX += clickOffset.x;
			// Pointer (1,2), clickOffset (-0.5,0.5) and fingerOffset 1 aim at (0.5,3.5); after
			// clamping, y is scaled by 0.99 to 3.465.
			moveY += (clickOffset.y + fingerOffset);
			Vector3 newPosition = MoveBetweenBounds (moveX, moveY);
			transform.position = new Vector3 (newPosition.x, newPosition.y * 0.99f, transform.position.z);
		}


		#endregion
		#region Extras

		public void NonTaggedContainers (bool show)
		{
			// true records and disables every enabled container not in targetContainers; false
			// re-enables only those recorded, skipping destroyed ones.
			if (show) {
				tempContainers = new List<Container> ();

				foreach (Container c in GameManager.Instance.allContainers) {
					if (!DoeasTargetContainersContainThis (c.tagName) && (c.GetComponent<BoxCollider2D> ().enabled)) {
						tempContainers.Add (c);
						c.GetComponent<BoxCollider2D> ().enabled = false;
					}

				}
			} else if (tempContainers != null) {
				foreach (Container c in tempContainers) {
					if (c != null) {
						c.GetComponent<BoxCollider2D> ().enabled = true;
					}
				}
			}
				
		}

		private bool DoeasTargetContainersContainThis (TagName tagName)
		{
			foreach (TargetContainer t in targetContainers) {
				if (t.tagName == tagName) {
					return true;
				}
			}
			return false;
		
		}

		private bool OnlyDetectHover (TagName tagName)
		{
			foreach (TargetContainer t in targetContainers) {
				// True if any entry with this tag has the hover-only flag.
				if (t.tagName == tagName && t.onlyDetectHover)
					return true;
			}
			return false;
		}
		#endregion


		/// <summary>
		/// Stops SelfDestroy from restoring the containers hidden during a drag.
		/// </summary>
		public bool notAbleToHideContainersWhenDestroyed;

		public float HoldingOffsetY;
		public float HoldingOffsetX;		
		/// <summary>
		/// Mutes the pickup and drop sounds but not the water-jump sound.
		/// </summary>
		public bool IgnoreSounds;
	}

}
