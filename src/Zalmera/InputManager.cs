/*
 * Turns mouse input into picking, dragging and camera scrolling. On press it selects the hit
 * PickController whose child sprite has the highest sorting order and sends it down, drag and up
 * calls, and OnDrop fires on release. Dragging across empty space scrolls the screen and records
 * the motion, which later drives inertia scrolling after release. Dragging an item near a screen
 * edge scrolls the screen too. SimulateMDown and SimulateMUp let other code run the same pick and
 * release.
 */
using UnityEngine;
using System;
namespace Zalmera {
	[RequireComponent (typeof (ScreenManager))]
	public class InputManager : MonoBehaviour {

 		public System.Action<GameObject> OnDrop;
		
		public static InputManager Instance;

		public MenuLayout[] menuLayouts;
		
		public LayerMask pickLayer;
		
		public bool updateOnMoveOnly;
		
		/// <summary>
		/// Set at each press and read while dragging, so an empty result means the press began on
		/// empty space.
		/// </summary>
		private RaycastHit2D[] hits;
		
		private Vector2 currentPosition;
		private Vector2 deltaPosition;
		private Vector2 lastPosition;
		private Vector2 lastCameraPosition;
		
		public PickController TopMost;

		public bool DoNotSlide {
			get;
			set;
		}

		void Awake() {
			Instance = this;
		}

		public Vector3 GetMousePosition {			
			get {
				return Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
		}

		public bool SimulateMouseDown;
		
		/// <summary>
		/// Picks like a real press but forwards MouseDown only when the topmost hit is a character.
		/// </summary>
		public void SimulateMDown()
		{
			if(Disable)
				return;
			
			scrollInertiaHistory.Clear();
			lastPosition = Input.mousePosition;
			
			// Starting at int.MinValue lets any renderer win the first comparison; on equal orders
			// the earlier hit stays.
			int topMostSortingOrder = int.MinValue;
			hits = Utilities.Ray2DAll(pickLayer);
			
			foreach(RaycastHit2D rh2d in hits) {
				 
				PickController pc = rh2d.collider.GetComponent<PickController>();
				if(pc != null) {
					SpriteRenderer sr = pc.GetComponentInChildren<SpriteRenderer>();
					if(sr != null) {
					
						if(sr.sortingOrder > topMostSortingOrder) {
							topMostSortingOrder = sr.sortingOrder;
							TopMost = pc;
						}	
						
					}
				}
					
			}
			
			if(TopMost != null && TopMost.IsCharacter) {
				
				TopMost.MouseDown();				
				return;		
			}
		}
		
		/// <summary>
		/// Recent horizontal camera moves used to average inertia after release.
		/// </summary>
		FixedScrollQueue scrollInertiaHistory = new FixedScrollQueue(15);
		private float translateSpeed = 10f;

		private byte Last;
		public void SimulateMUp()
		{
			lastCameraPosition = transform.position;
			if(TopMost != null)
			{
				TopMost.MouseUp();
				if(OnDrop != null)
					OnDrop(TopMost.gameObject);
				TopMost = null;
			}
			lastPosition = Vector2.zero;
		}
		
		
		
		
		public bool Disable{ get; set; }

		public bool DisableForCrossPromo {
			get;
			set;
		}
		
		
		void Update() {
			if(Disable) return;
			
			if(DisableForCrossPromo) return;
			
			if(MenuCanvas.Instance.CameraMoving) {
				
				// While the camera moves, a picked character is dropped and all input is ignored.
				if(TopMost != null && TopMost.GetComponent<CharController>() != null) {
					TopMost.NonTaggedContainers(false);
					TopMost = null;
				}
				
				return;
			}
			
			bool mouseDown = Input.GetMouseButtonDown(0);
			
			// A press over UI is ignored unless a character is being held.
			if(mouseDown && MenuCanvas.Instance.IsMouseOverUI() && CharController.HoldingCharacter == false) {
				return;
				
			}
			
			// A press and release in the same frame are discarded entirely.
			if(Input.GetMouseButtonDown(0) && Input.GetMouseButtonUp(0)) {
				return;
			}
			
			if(Input.GetMouseButtonDown(0) && Last != 0) {
				return;
			}
			Last = 1;
			
			if(Input.GetMouseButtonUp(0) && Last != 1) {
				return;
			}
			Last =0 ;
			
			if(Input.GetMouseButtonDown(0)) {
				
				CharController.HoldingCharacter = false;
				foreach(var layout in menuLayouts)
					layout.LayoutDragged = false;
			}
			
			// When idle, the camera keeps gliding by one fifth of the recorded average; an average
			// of 0.5 scrolls 0.1. The camera's actual movement is then queued as history.
			if(Input.GetMouseButtonDown(0) == false && SimulateMouseDown == false && Input.GetMouseButton(0) == false && Input.GetMouseButtonUp(0) == false)
			{
				Vector3 cameraTranslateVector = lastCameraPosition - (Vector2)transform.position;
				
				if(scrollInertiaHistory.HasScrollHistory())
				{
					float avg = scrollInertiaHistory.AverageInertia();
					Vector3 vec = new Vector3(avg, 0, 0);
					
					float slowDownDivider = 5;
					
					vec.x /= slowDownDivider;
					ScreenManager.Instance.ScreenScroll(vec);
					
					scrollInertiaHistory.EnqueueFloat(cameraTranslateVector.x);
					
				}
				
				lastCameraPosition = transform.position;
			}
			
			// A simulated press takes the same path as a real one, including history reset and
			// re-picking.
			if(Input.GetMouseButtonDown(0) || SimulateMouseDown) {
				scrollInertiaHistory.Clear();

				lastPosition = Input.mousePosition;
				
				int topMostSortingOrder = int.MinValue;
				hits = Utilities.Ray2DAll(pickLayer);
				
				foreach(RaycastHit2D rh2d in hits) {
					
					PickController pc = rh2d.collider.GetComponent<PickController>();
					if(pc != null) {
						SpriteRenderer sr = pc.GetComponentInChildren<SpriteRenderer>();
						if(sr != null) {
							
							if(sr.sortingOrder > topMostSortingOrder) {
								topMostSortingOrder = sr.sortingOrder;
								TopMost = pc;
							}	
							
						}
					}
					
				}
				
				if(TopMost != null) {
				
					TopMost.MouseDown();
					
				}
				
				// Every press closes the emotion menu.
				EmotionManager.Instance.HideEmotionUI();
				// Hid any selection
				if(Instance.GetMousePosition.y > 0 && MenuCanvas.Instance.IsAnyLayoutVisible() && !MenuCanvas.Instance.IsMouseOverUI()) {
					
					if(!CharController.HoldingCharacter) {
						MenuCanvas.Instance.HideLayouts();
					} else {
						MenuCanvas.Instance.HideGamesLayout();
					}
					
				}
				
				
			} else
			if(Input.GetMouseButton(0)) {
				
				if(DoNotSlide)
					return;
				
				currentPosition = Input.mousePosition;
				
				// World-space movement since the last frame, computed before lastPosition is
				// updated.
				Vector2 cameraMoveVector = Camera.main.ScreenToWorldPoint(currentPosition) - Camera.main.ScreenToWorldPoint(lastPosition);
				
				deltaPosition = currentPosition - lastPosition;
				
				lastPosition = currentPosition;
				
				// With updateOnMoveOnly set, drag is forwarded only on frames where the pointer
				// moved.
				bool update = !updateOnMoveOnly || deltaPosition != Vector2.zero;
				
				if(TopMost != null && update) {

					TopMost.MouseDrag();
							
				}	
				
				if(MenuCanvas.Instance.IsMouseOverUI()) return;
				
				if((hits == null || hits.Length == 0)) {
					
					if(CharController.HoldingCharacter == false) {
						
						// Needs at least two menu layouts; a drag on either one blocks screen
						// scrolling.
						if(!menuLayouts[0].LayoutDragged && !menuLayouts[1].LayoutDragged)
						{
							ScreenManager.Instance.ScreenScroll(cameraMoveVector);
							scrollInertiaHistory.EnqueueFloat(cameraMoveVector.x);
						}
					}
					
				}

				if(TopMost != null && !TopMost.disableMove) {
					
					// Pointer beyond 92% or under 10% of the viewport width scrolls 10 units per
					// second, about 0.17 per frame at 60 fps.
					if(Camera.main.WorldToViewportPoint(Utilities.MousePosition).x > 0.92f) {
					
						ScreenManager.Instance.ScreenScroll(-Vector3.right * Time.deltaTime * translateSpeed);
						
					} else if(Camera.main.WorldToViewportPoint(Utilities.MousePosition).x < 0.1f) {
					
						ScreenManager.Instance.ScreenScroll(Vector3.right * Time.deltaTime * translateSpeed);
						
					}
					
				}
				
			} else
				if(Input.GetMouseButtonUp(0)) {
				
				// Sets the baseline for measuring inertia movement on the following idle frames.
				lastCameraPosition = transform.position;
				if(TopMost != null) {
					TopMost.MouseUp();
					if(OnDrop != null)
						OnDrop(TopMost.gameObject);
					TopMost = null;
				}
				
				lastPosition = Vector2.zero;
			}
		}
	}
}
