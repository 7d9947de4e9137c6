/*
 * Drives one elevator button whose role is set by butt_type. A CALL press opens this elevator's
 * door and swaps its arrow for the obj1 and obj2 buttons; everything closes 10 s later. A LOBBY,
 * HALLWAY or POOL press closes this door and opens the chosen floor's door 1.5 s later; that door
 * closes after 10 s. Each screen load moves the character and suitcase containers to the loaded
 * floor's markers. Their colliders are enabled while a door opens and disabled when the current
 * floor's door closes.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class ElevatorButton : MonoBehaviour 
	{
		private PickController pc;
		public BUTT_TYPE butt_type;
		public Animator doorAnim;
		public Animator lobbyDoor;
		public Animator hallwayDoor;
		public Animator poolDoor;
		public GameObject obj1;
		public GameObject obj2;
		public Transform sccont;
		private PickController scPc;
		public Transform thisCharCont;
		/// <summary>
		/// Set by any button press and cleared after the next screen load. It tells HandleLoadScene
		/// whether to move the camera.
		/// </summary>
		private bool elevatorPressed;
		
		[Header("Character standing edge")]
		public Transform lobbyPosition;
		public Transform hallwayPosition;
		public Transform swimmingPosition;
		
		[Header("Suitcase carrier position")]
		public Transform scLobbyPosition;
		public Transform scHallwayPosition;
		public Transform scSwimmingPosition;
		
		/// <summary>
		/// Public so other ElevatorButton instances can play this floor's sounds, which were
		/// created on this button's parent transform.
		/// </summary>
		[HideInInspector] public AudioController acClose;
		[HideInInspector] public AudioController acOpen;
		
		private Scene.Type currentScene;
		/// <summary>
		/// Scene that was selected when CALL was pressed. CloseDoor disables the container
		/// colliders only if the player is still in that scene.
		/// </summary>
		private Scene.Type calledFromScene;
		
		void Start()
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDown += HandleOnMouseDown;
			acClose = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "elevator door close", 1f, false, transform.parent, true);
			acOpen = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "elevator door open", 1f, false, transform.parent, true);
			ScreenManager.Instance.OnScreenLoaded += HandleLoadScene;
		}

		void HandleLoadScene (Scene.Type scene)
		{
			currentScene = scene;
			
			// Repositioning needs both containers; without them only currentScene and the flag are
			// updated.
			if(thisCharCont != null && sccont != null)
			{
				if(scene == Scene.Type.Hallway)
				{
					thisCharCont.transform.position = hallwayPosition.position;
					thisCharCont.parent = hallwayPosition.parent;					
					sccont.transform.position = scHallwayPosition.position;
					sccont.parent = scHallwayPosition.parent;
				}
				else if(scene == Scene.Type.Lobby)
				{		
					// Only Lobby and Swimming move the camera, and only when the load followed an
					// elevator press.
					if(elevatorPressed)
					{
						Camera.main.transform.position = new Vector3(GetMaxPosition(false), Camera.main.transform.position.y, Camera.main.transform.position.z);
					}				
					thisCharCont.transform.position = lobbyPosition.position;
					thisCharCont.parent = lobbyPosition.parent;					
					sccont.transform.position = scLobbyPosition.position;
					sccont.parent = scLobbyPosition.parent;
				}
				else if(scene == Scene.Type.Swimming)
				{
					if(elevatorPressed)
					{
						Camera.main.transform.position = new Vector3(GetMaxPosition(false), Camera.main.transform.position.y, Camera.main.transform.position.z);
					}
					thisCharCont.transform.position = swimmingPosition.position;
					thisCharCont.parent = swimmingPosition.parent;					
					sccont.transform.position = scSwimmingPosition.position;
					sccont.parent = scSwimmingPosition.parent;
				}
			}
			
			elevatorPressed = false;
		}
		
		/// <summary>
		/// Returns the camera X that puts the camera's left or right edge 0.1 units inside the
		/// current scene's Left or Right marker. For example, Right at x=20 with a camera width of
		/// 10 gives 20 - 0.1 - 5 = 14.9. If several scenes match, the last one wins; if none match,
		/// the edge is 0.
		/// </summary>
		private float GetMaxPosition(bool left)
		{
			float rLeft = 0;
			float rRight = 0;
			
			foreach(Scene s in ScreenManager.Instance.Scenes)
			{
				if(currentScene == s.currentScene)
				{
					rLeft = s.Left.transform.position.x;
					rRight = s.Right.transform.position.x;
				}
			}
			
			if(left)
			{
				return rLeft + 0.1f + Camera2D.Instance.Width/2;
			}
			else
			{
				return rRight - 0.1f - Camera2D.Instance.Width/2;
			}
		}
		
		public void HandleOnMouseDown()
		{
			// If MenuCanvas.Restore returns true, it consumes the click and nothing else happens.
			if(MenuCanvas.Instance.Restore()) return;
			
			elevatorPressed = true;
			
			if(butt_type == BUTT_TYPE.CALL)
			{
				// Cancelling first restarts the 10 s close timer, so repeated presses keep the
				// door open longer.
				CancelInvoke("CloseDoor");
				Invoke("DoorAnimation", 0.5f);
				Invoke("RemoveArrow", 0.5f);
				Invoke("Obj1SetActive", 0.5f);
				Invoke("Obj2SetActive", 0.5f);
				// The open sound starts 0.25 s before the door animation and the button changes.
				Invoke("ElevatorDoorOpenSound", 0.25f);
				calledFromScene = ScreenManager.Instance.SelectedScene;
				Invoke("CloseDoor", 10f);
			}
			else if(butt_type == BUTT_TYPE.LOBBY)
			{
				// Each floor has its own close method and timer, so doors on different floors
				// close independently.
				CancelInvoke("CloseLDoor");
				doorAnim.Play("Close");
				// Hides this button's sprite, shows obj1's and hides obj2's. If a suitcase is
				// present, it also sets the sprite on the suitcase's first grandchild to sorting
				// order -4.
				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				obj1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				if(sccont.childCount>0)
				{
					sccont.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -4;
				}
				StartCoroutine(OpenDoor(lobbyDoor));
				Invoke("CloseLDoor", 10f);
			}
			else if(butt_type == BUTT_TYPE.POOL)
			{
				CancelInvoke("CloseSDoor");
				doorAnim.Play("Close");
				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				obj1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				if(sccont.childCount>0)
				{
					sccont.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -4;
				}
				StartCoroutine(OpenDoor(poolDoor));
				Invoke("CloseSDoor", 10f);
			}
			else if(butt_type == BUTT_TYPE.HALLWAY)
			{
				CancelInvoke("CloseHDoor");
				doorAnim.Play("Close");
				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				obj1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				if(sccont.childCount>0)
				{
					sccont.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -4;
				}
				StartCoroutine(OpenDoor(hallwayDoor));
				Invoke("CloseHDoor", 10f);
			}
		}
		
		/// <summary>
		/// Waits 1.5 s, then opens the target floor's door. The door Animator's parent must have
		/// child 0 with an ElevatorButton, a SpriteRenderer and a BoxCollider2D. Children 2 and 3
		/// must each have a SpriteRenderer and a BoxCollider2D. Child 0 is switched off and
		/// children 2 and 3 on.
		/// </summary>
		private IEnumerator OpenDoor(Animator anim)
		{
			yield return new WaitForSeconds(1.5f);
			anim.Play("Open");
			// Uses the target floor's button, so the sound plays from that button's
			// AudioController.
			OpenDoorSound(anim.transform.parent.GetChild(0).GetComponent<ElevatorButton>());
			anim.transform.parent.GetChild(0).GetComponentInChildren<SpriteRenderer>().enabled = false;
			anim.transform.parent.GetChild(2).GetComponentInChildren<SpriteRenderer>().enabled = true;
			anim.transform.parent.GetChild(3).GetComponentInChildren<SpriteRenderer>().enabled = true;
			
			anim.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			anim.transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
			anim.transform.parent.GetChild(3).GetComponent<BoxCollider2D>().enabled = true;
			thisCharCont.GetComponent<EdgeCollider2D>().enabled = true;
			sccont.GetComponent<BoxCollider2D>().enabled = true;
		}
		
		/// <summary>
		/// Reverses OpenDoor for the hallway door: it plays that button's close sound, shows child
		/// 0 and hides children 2 and 3 along with their colliders. The container colliders are
		/// disabled only when the Hallway is the current scene.
		/// </summary>
		private void CloseHDoor()
		{			
			CancelInvoke("CloseHDoor");
			hallwayDoor.transform.parent.GetChild(0).GetComponent<ElevatorButton>().acClose.Play();
			hallwayDoor.Play("Close");
			hallwayDoor.transform.parent.GetChild(0).GetComponentInChildren<SpriteRenderer>().enabled = true;
			hallwayDoor.transform.parent.GetChild(2).GetComponentInChildren<SpriteRenderer>().enabled = false;
			hallwayDoor.transform.parent.GetChild(3).GetComponentInChildren<SpriteRenderer>().enabled = false;
			hallwayDoor.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			hallwayDoor.transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
			hallwayDoor.transform.parent.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
			
			if(currentScene == Scene.Type.Hallway)
			{
				thisCharCont.GetComponent<EdgeCollider2D>().enabled = false;
				sccont.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		/// <summary>
		/// Same as CloseHDoor for the pool door; the container colliders are disabled only in the
		/// Swimming scene.
		/// </summary>
		private void CloseSDoor()
		{
			CancelInvoke("CloseSDoor");
			poolDoor.transform.parent.GetChild(0).GetComponent<ElevatorButton>().acClose.Play();
			poolDoor.Play("Close");
			poolDoor.transform.parent.GetChild(0).GetComponentInChildren<SpriteRenderer>().enabled = true;
			poolDoor.transform.parent.GetChild(2).GetComponentInChildren<SpriteRenderer>().enabled = false;
			poolDoor.transform.parent.GetChild(3).GetComponentInChildren<SpriteRenderer>().enabled = false;
			poolDoor.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			poolDoor.transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
			poolDoor.transform.parent.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
			
			if(currentScene == Scene.Type.Swimming)
			{
				thisCharCont.GetComponent<EdgeCollider2D>().enabled = false;
				sccont.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		/// <summary>
		/// Same as CloseHDoor for the lobby door; the container colliders are disabled only in the
		/// Lobby scene.
		/// </summary>
		private void CloseLDoor()
		{			
			CancelInvoke("CloseLDoor");
			lobbyDoor.transform.parent.GetChild(0).GetComponent<ElevatorButton>().acClose.Play();
			lobbyDoor.Play("Close");
			lobbyDoor.transform.parent.GetChild(0).GetComponentInChildren<SpriteRenderer>().enabled = true;
			lobbyDoor.transform.parent.GetChild(2).GetComponentInChildren<SpriteRenderer>().enabled = false;
			lobbyDoor.transform.parent.GetChild(3).GetComponentInChildren<SpriteRenderer>().enabled = false;
			lobbyDoor.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			lobbyDoor.transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
			lobbyDoor.transform.parent.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
			
			if(currentScene == Scene.Type.Lobby)
			{
				thisCharCont.GetComponent<EdgeCollider2D>().enabled = false;
				sccont.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		/// <summary>
		/// Runs 10 s after a CALL press. Closes this door, shows and enables this button again, and
		/// hides and disables obj1 and obj2.
		/// </summary>
		private void CloseDoor()
		{
			acClose.Play();
			doorAnim.Play("Close");
			transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			obj1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<BoxCollider2D>().enabled = true;
			obj1.GetComponent<BoxCollider2D>().enabled = false;
			obj2.GetComponent<BoxCollider2D>().enabled = false;
			
			if(currentScene == calledFromScene)
			{
				thisCharCont.GetComponent<EdgeCollider2D>().enabled = false;
				sccont.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		public void DoorAnimation()
		{
			doorAnim.Play("Open");
			
			if(thisCharCont != null)
			{
				thisCharCont.GetComponent<EdgeCollider2D>().enabled = true;
			}
			
			if(sccont != null)
			{
				sccont.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		
		public void RemoveArrow()
		{
			// Makes this button unpressable until CloseDoor restores it.
			transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<BoxCollider2D>().enabled = false;
		}
		
		public void Obj1SetActive()
		{
			obj1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			obj1.GetComponent<BoxCollider2D>().enabled = true;
		}
		
		public void Obj2SetActive()
		{
			obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			obj2.GetComponent<BoxCollider2D>().enabled = true;
		}
		
		public void ElevatorDoorOpenSound()
		{
			// Skips Play while the sound is still playing, so quick repeat presses do not restart
			// it.
			if(!acOpen.IsPlaying)
				acOpen.Play();
		}
		
		private void OpenDoorSound(ElevatorButton ev)
		{
			if(!ev.acOpen.IsPlaying)
				ev.acOpen.Play();
		}
		
		/// <summary>
		/// CALL opens this elevator's own door; each other value picks the floor whose door opens.
		/// </summary>
		public enum BUTT_TYPE
		{ 
			CALL,
			LOBBY,
			HALLWAY,
			POOL,
		}
	}
}
