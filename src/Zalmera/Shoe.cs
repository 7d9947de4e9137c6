/*
 * Controls a pair of shoe sprites that follow a character once dropped on its feet container. The
 * On renderers are placed, rotated and mirrored per character stance and refreshed through the
 * character's OnChangeState event, while the Off renderers show the folded pair when loose,
 * removed, discarded or clicked. Scale and a kid rotation offset depend on character type.
 * Handlers only receive events after Start subscribes them.
 */
using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Script that takes care of the import shoe interactions. 
	/// 
	/// 
	/// There is two shoes, Right and left. The shoe with the word ON in the sprite name are the ones actually animated
	/// the shoe with Off in the name are the shoaws that show when the shoe is unattached and unfolded to show on the scene.
	/// </summary>
	public class Shoe : MonoBehaviour {
		
		private PickController pc;
		private CharController currentCharacter;
		public SpriteRenderer leftShoeOn;
		public SpriteRenderer rightShoeOn;
		public SpriteRenderer leftShoeOff;
		public SpriteRenderer rightShoeOff;
		
		/// <summary>
		/// Standing positions for the worn sprites, read from the On sprites at Start when already
		/// in a filled container, otherwise the fixed defaults.
		/// </summary>
		private Vector3 leftShoePositionOnStart;
		private Vector3 rightShoePositionOnStart;
		public float shoeRotationZSitLeft;
		public float shoeRotationZSitRight;
		public float showRotationZSleepLeft;
		public float showRotationZSleepRight;
		/// <summary>
		/// ChangeShoeState negates the left sit x, so shoeSitPositionLeft.x is entered as a
		/// positive distance.
		/// </summary>
		public Vector2 shoeSitPositionLeft;
		public Vector2 shoeSitPositionRight;
		public Vector2 shoeSleepPositionLeft;
		public Vector2 shoeSleepPositionRight;
		public Vector2 shoeSleepPositionLeftKid;
		public Vector2 shoeSleepPositionRightKid;
		public bool DebugPos;
		/// <summary>
		/// Extra degrees added to both sit rotations: 8 for boy and girl characters, 0 otherwise.
		/// </summary>
		private float kidOffset = 0;
	
		
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
			pc.OnWasDiscarded += HandleWasDiscarded;
			pc.OnMouseDown += HandleMouseDown;
			
			// A shoe placed in a non-empty Container at load counts as already worn and binds to
			// the parent character; in an empty Container neither branch runs and the renderers
			// keep their scene state.
			if(transform.parent != null && transform.parent.GetComponent<Container>() != null)
			{
				if(!transform.parent.GetComponent<Container>().IsEmpty)
				{
					leftShoePositionOnStart = GetComponent<Shoe>().leftShoeOn.transform.localPosition;
					rightShoePositionOnStart = GetComponent<Shoe>().rightShoeOn.transform.localPosition;
					
					currentCharacter = GetComponentInParent<CharController>();
					if(currentCharacter != null)
					{
						currentCharacter.OnChangeState += HandleOnChangeState;
						ChangeShoeState(currentCharacter.CurrentStance);
						// Boys and girls get scale 0.6 and the 8-degree offset, mom 0.93, teens
						// 0.67; dad keeps the existing scale.
						if(currentCharacter.CharType == CharController.CharacterType.BOY || currentCharacter.CharType == CharController.CharacterType.GIRL)
						{
							kidOffset = 8;
							transform.localScale = new Vector3(0.6f, 0.6f, 1);
						}
						else 
						{
							kidOffset = 0;
							if(currentCharacter.CharType == CharController.CharacterType.MOM)
							{
								transform.localScale = new Vector3(0.93f, 0.93f, 1);
							}
							if(currentCharacter.CharType == CharController.CharacterType.TEENBOY || currentCharacter.CharType == CharController.CharacterType.TEENGIRL)
							{
								transform.localScale = new Vector3(0.67f, 0.67f, 1);
							}
						}
						
					}
				}
			}
			else 
			{
				// Loose shoes start folded with standing offsets of -0.62 and 0.59 on x.
				ChangeToFolded();
				SetDefaultShoePosition();
			}
		}

		void HandleWasRemoved (Container cont)
		{
			// Unsubscribing stops later stance changes from moving a shoe no longer on this
			// character.
			if(currentCharacter != null)
				currentCharacter.OnChangeState -= HandleOnChangeState;
			ChangeToFolded();
		}

		void HandleWasDiscarded (Container con)
		{
			if(con.tagName == TagName.CharFeet)
			{ 
				ChangeToFolded();
				currentCharacter.OnChangeState -= HandleOnChangeState;
			}	
		}
		
		private void HandleWasAccepted (Container con)
		{
			// Only feet containers bind the shoe; kidOffset is reset first so only boys and girls
			// keep 8.
			if(con.tagName == TagName.CharFeet)
			{ 
				currentCharacter = con.GetComponentInParent<CharController>();
				currentCharacter.OnChangeState += HandleOnChangeState;
				kidOffset = 0;					
				if(currentCharacter.CharType == CharController.CharacterType.TEENBOY || currentCharacter.CharType == CharController.CharacterType.TEENGIRL)
				{
					transform.localScale = new Vector3(0.67f, 0.67f, 1);
				}
				else if(currentCharacter.CharType == CharController.CharacterType.MOM)
				{
					transform.localScale = new Vector3(0.93f, 0.93f, 1);
				}
				else if(currentCharacter.CharType == CharController.CharacterType.BOY || currentCharacter.CharType == CharController.CharacterType.GIRL)
				{
					transform.localScale = new Vector3(0.6f, 0.6f, 1);
					kidOffset = 8;
				}
				ChangeShoeState(currentCharacter.CurrentStance);
				leftShoeOn.enabled = true;
				rightShoeOn.enabled = true;
				leftShoeOff.enabled = false;
				rightShoeOff.enabled = false;
			}
		}
		
		/// <summary>
		/// Any click folds the shoe, even while it is worn.
		/// </summary>
		private void HandleMouseDown ()
		{
			ChangeToFolded();
		}
		
		private void SetDefaultShoePosition()
		{
			leftShoePositionOnStart = new Vector3(-0.62f, 0, 0);
			rightShoePositionOnStart = new Vector3(0.59f, 0, 0);
		}
		
		/// <summary>
		/// Changes to the folded position.
		/// </summary>
		private void ChangeToFolded()
		{
			// Besides swapping to the Off sprites, this undoes the worn scale and rotation and
			// re-enables the PolygonCollider2D and movement.
			leftShoeOn.enabled = false;
			rightShoeOn.enabled = false;
			leftShoeOff.enabled = true;
			rightShoeOff.enabled = true;
			transform.localScale = Vector3.one;
			transform.eulerAngles = Vector3.zero;
			GetComponent<PolygonCollider2D>().enabled = true;
			pc.disableMove = false;
		}
		
		/// <summary>
		/// Handles when the character state is changed. Called as an event from the character 
		/// </summary>
		/// <param name="stanceType">Stance type.</param>
		private void HandleOnChangeState(CharController.StanceTypes stanceType)
		{
			ChangeShoeState(stanceType);
		}
		
		/// <summary>
		/// Changes the shoe state based on what stance the character is set to.
		/// </summary>
		/// <param name="stanceType">Stance type.</param>
		public void ChangeShoeState(CharController.StanceTypes stanceType)
		{
			// Positions are zeroed first, so the sit and left sleep poses copy a z of 0, and a
			// stance matching no branch leaves both sprites at the parent origin.
			leftShoeOn.transform.localPosition = Vector3.zero;
			rightShoeOn.transform.localPosition = Vector3.zero;
			
			if(stanceType == CharController.StanceTypes.SITTING)
			{
				// The right On sprite is mirrored on x for sitting and standing; sleeping sets its
				// scale back to one.
				rightShoeOn.transform.localScale = 	new Vector3(-1, 1, 1);
				leftShoeOn.transform.eulerAngles = new Vector3(0, 0, shoeRotationZSitLeft + kidOffset);
				// The right angle is negated for a symmetric tilt: with both sit angles at 10 and
				// kidOffset 8, left is 18 and right is -18 degrees.
				rightShoeOn.transform.eulerAngles = new Vector3(0, 0, -(shoeRotationZSitRight + kidOffset));
				leftShoeOn.transform.localPosition= new Vector3(-shoeSitPositionLeft.x, shoeSitPositionLeft.y, leftShoeOn.transform.localPosition.z);
	
				rightShoeOn.transform.localPosition = new Vector3(shoeSitPositionRight.x, shoeSitPositionRight.y, rightShoeOn.transform.localPosition.z);
				
			}
			else if(stanceType == CharController.StanceTypes.STANDING)
			{
				rightShoeOn.transform.localScale = 	new Vector3(-1, 1, 1);
				leftShoeOn.transform.localPosition = leftShoePositionOnStart;
				leftShoeOn.transform.eulerAngles =  new Vector3(0, 0, 0);

				
				rightShoeOn.transform.localPosition = rightShoePositionOnStart;
				rightShoeOn.transform.eulerAngles = new Vector3(0, 0, 0);
				
			}
			else if(stanceType == CharController.StanceTypes.SLEEPING)
			{
				// Sleep angles are local and shifted by -90, so a left value of 30 gives -60; the
				// right value is negated before the shift.
				leftShoeOn.transform.localEulerAngles = new Vector3(0, 0, showRotationZSleepLeft-90);
				rightShoeOn.transform.localEulerAngles = new Vector3(0, 0, -showRotationZSleepRight-90);
				rightShoeOn.transform.localScale = Vector3.one;
				// This reads currentCharacter, so a sleeping stance needs a bound character; kids
				// use their own sleep positions.
				if(currentCharacter.CharType == CharController.CharacterType.BOY || currentCharacter.CharType == CharController.CharacterType.GIRL)
				{
					leftShoeOn.transform.localPosition= new Vector3(shoeSleepPositionLeftKid.x, shoeSleepPositionLeftKid.y, leftShoeOn.transform.localPosition.z);
					rightShoeOn.transform.localPosition = new Vector3(shoeSleepPositionRightKid.x, shoeSleepPositionRightKid.y, -0.001f);
				}
				else
				{
					leftShoeOn.transform.localPosition= new Vector3(shoeSleepPositionLeft.x, shoeSleepPositionLeft.y, leftShoeOn.transform.localPosition.z);
					// The adult right shoe is nudged by 0.03 and 0.07, and both right sleep poses
					// set z to -0.001.
					rightShoeOn.transform.localPosition = new Vector3(shoeSleepPositionRight.x+0.03f, shoeSleepPositionRight.y+0.07f, -0.001f);
				}
			}
			
		}
		
		
		
		
	}
}
