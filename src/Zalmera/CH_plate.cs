/*
 * Holds a plate's food state and its sprite. AddFood fills an empty plate with a dish type from
 * CH_polonic and shows stage 0 of that dish's sprite sequence. Each RemoveFood advances one stage,
 * and the plate counts as empty again after the fifth removal. Dropping the plate on a dish stack
 * raises its sorting order above the stack's top item.
 */
using UnityEngine;

namespace Zalmera{
	public class CH_plate : MonoBehaviour {
		public Sprite brokenPlate;
		public GameObject brokenContainer;
		public GameObject foodContainer;
		public Sprite[] fripturaSpr;
		public Sprite[] salataSpr;
		public Sprite[] homarSpr;
		public Sprite[] spagheteSpr;
		public Sprite[] sendvisSpr;
		
		public	Sprite 		emptySprite;
		public 	SpriteRenderer	_sr;
		/// <summary>
		/// Index into the current dish's sprite array; 0 is a full dish.
		/// </summary>
		private	int 		stage;
		
		public	FoodType	foodType;
		private	PickController pc;
		public	bool	isEmpty = true;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnWasDiscarded += HandleWasDiscarded;
		}

		/// <summary>
		/// Breaks the plate: shows the broken pieces, swaps the sprite, destroys the food and
		/// disables picking. Collisions with objects on layer 13 are ignored.
		/// </summary>
		void HandleHitGround(Collision2D coll)
		{
			if(coll.gameObject.layer == 13) return;
			brokenContainer.SetActive(true);
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = brokenPlate;
			Destroy(foodContainer.gameObject);
			pc.enabled = false;

			SoundManager.Instance.Play(SoundManager.SoundType.Effect,"coffee_glass_breaking");

		}
		void HandleWasDiscarded(Container con)
		{
			if(con.tagName == TagName.DishStack){
				if(con.GetComponent<StackItemDish>() != null){
					StackItemDish s = con.GetComponent<StackItemDish>();

					// Sorts the plate one above the last item in the stack's list, on the S_PICK
					// layer, so the discarded plate draws on top.
					pc.SetSortingOrderTo(s.itemList[s.itemList.Count -1].GetComponentInChildren<SpriteRenderer>().sortingOrder + 1,"S_PICK");
				}	
			}
		}
		public enum FoodType{
			EMPTY,
			FRIPTURA,
			SALATA,
			HOMAR,
			SPAGHETE,
			SENDVIS,
		}
		/// <summary>
		/// Does nothing unless the plate is empty. A type with no matching branch still clears
		/// isEmpty without changing the sprite.
		/// </summary>
		public	void AddFood(CH_polonic.FoodType type){
			if(isEmpty){
				isEmpty = false;
				if(type == CH_polonic.FoodType.FRIPTURA){
					foodType = FoodType.FRIPTURA;
					stage = 0;
					_sr.sprite = fripturaSpr[stage];
				}
				else if(type == CH_polonic.FoodType.SALATA){
					foodType = FoodType.SALATA;
					stage = 0;
					_sr.sprite = salataSpr[stage];
				}
				else if(type == CH_polonic.FoodType.HOMAR){
					foodType = FoodType.HOMAR;
					stage = 0;
					_sr.sprite = homarSpr[stage];
				}
				else if(type == CH_polonic.FoodType.SPAGHETE){
					foodType = FoodType.SPAGHETE;
					stage = 0;
					_sr.sprite = spagheteSpr[stage];
				}
				else if(type == CH_polonic.FoodType.SENDVIS){
					foodType = FoodType.SENDVIS;
					stage = 0;
					_sr.sprite = sendvisSpr[stage];
				}
			}
		}

		public void RemoveFood(){
			if(!isEmpty){
				stage ++;
				if(foodType == FoodType.FRIPTURA){
					_sr.sprite = fripturaSpr[stage];
				}
				else if(foodType == FoodType.SALATA){
					_sr.sprite = salataSpr[stage];
				}
				else if(foodType == FoodType.HOMAR){
					_sr.sprite = homarSpr[stage];
				}
				else if(foodType == FoodType.SPAGHETE){
					_sr.sprite = spagheteSpr[stage];
				}
				else if(foodType == FoodType.SENDVIS){
					_sr.sprite = sendvisSpr[stage];
				}
				// Example: AddFood sets stage 0, and removals take it to 1 through 5. The fifth
				// removal (stage 5) marks the plate empty, so each sprite array needs entries 0
				// through 5.
				if(stage > 4){
					isEmpty = true;
				}
			}
		}
	}
}
