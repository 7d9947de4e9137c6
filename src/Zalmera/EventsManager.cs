/*
 * A single lazily created event hub through which scene objects publish and subscribe to game
 * events without holding references to each other. Subscribers add handlers to the public
 * delegates, and publishers call the matching Trigger method. Each Trigger method invokes its
 * delegate only when something is subscribed, so firing an event with no listeners does nothing.
 */
using UnityEngine;

namespace Zalmera {
	public class EventsManager {   

		private static EventsManager _instance;

		public static EventsManager Instance {
			get {
				if( _instance == null ) {
					_instance = new EventsManager();
				}
				
				return _instance;
			}
			// Replacing the instance leaves handlers on the old object unreachable;
			// GameManager.Reset uses this to drop every subscription at once.
			set {
				_instance = value;
			}   
		}

		public System.Action<PickController> OnCurrentPickedObj;
		public System.Action<PickController> OnCurrentReleasedObj;
		public System.Action<Transform> OnRespawnThrowableObj;
		public System.Action<Scene.Type> OnLoadScene;
		public System.Action OnShowHeartsMenu;
		public System.Action<GameObject> OnMoveHeart;
		public System.Action OnCheckHeartBar;
		public System.Action OnClickGiftBox;
		public System.Action<bool> OnCharacterDragState;
		public System.Action<GameObject> OnItemLockStateChanged;
		
		public void TriggerCurrentPickedObj( PickController pc ) {
			if( OnCurrentPickedObj != null ) {
				OnCurrentPickedObj( pc );
			}
		}

		public void TriggerCurrentReleasedObj( PickController pc ) {
			if( OnCurrentReleasedObj != null ) {
				OnCurrentReleasedObj( pc );
			}
		}

		public void TriggerRespawnThrowableObj( Transform obj ) {
			if( OnRespawnThrowableObj != null ) {
				OnRespawnThrowableObj( obj );
			}
		}

		public void TriggerLoadScene( Scene.Type scene ) {
			if( OnLoadScene != null ) {
				OnLoadScene( scene );
			}
		}

		public void TriggerShowHeartsMenu() {
			if( OnShowHeartsMenu != null ) {
				OnShowHeartsMenu();
			}
		}

		public void TriggerMoveHeart(GameObject heart) {
			if( OnMoveHeart != null ) {
				OnMoveHeart(heart);
			}
		}
		
		public void TriggerCheckHeartBar() {
			if( OnCheckHeartBar != null ) {
				OnCheckHeartBar();
			}
		}
		
		public void TriggerClickGiftBox() {
			if( OnClickGiftBox != null ) {
				OnClickGiftBox();
			}
		}
		
		public void TriggerCharacterDragState(bool state) {
			if( OnCharacterDragState != null ) {
				OnCharacterDragState(state);
			}
		}

		public void TriggerOnItemLockStateChanged(GameObject item) {
			if( OnItemLockStateChanged != null ) {
				OnItemLockStateChanged(item);
			}
		}
	}
}
