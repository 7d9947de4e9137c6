/*
 * Lets a dragged character carry one dish at a time. When the empty-handed character is dragged
 * over a food container, a copy of that dish is spawned on it. When the loaded character is
 * dragged over an empty plate, the dish goes onto the plate and the carried copy is destroyed.
 * PickController's drag-hit event drives both steps, and hasFood blocks picking up a second dish.
 */
using UnityEngine;

namespace Zalmera{
	public class CH_polonic : MonoBehaviour {
		public enum FoodType{
			FRIPTURA,
			SALATA,
			HOMAR,
			SPAGHETE,
			SENDVIS,
		}
		private	PickController pc;
		private	GameObject spawnPoint;
		private	bool	hasFood;
		private	FoodType	foodType;
		public	GameObject homar;
		public	GameObject salad;
		public	GameObject spaghete;
		public	GameObject friptura;
		public	GameObject sendvis;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			// Child 1 is where a carried dish is parented. Child 0 is the sprite whose sorting
			// layer and order the dish copies in TakeFood.
			spawnPoint = transform.GetChild(1).gameObject;
			pc.OnMouseDragCollHit += HandleOnHover;
		}

		void HandleOnHover (Container cont)
		{
			if(cont.tagName == TagName.CollectFood && !hasFood){
				if(cont.name == "friptura_cont")
					TakeFood(FoodType.FRIPTURA, friptura);
				else if(cont.name == "salad_cont")
					TakeFood(FoodType.SALATA, salad);
				else if(cont.name == "homar_cont")
					TakeFood(FoodType.HOMAR, homar);
				else if(cont.name == "spaghete_cont")
					TakeFood(FoodType.SPAGHETE, spaghete);
				else if(cont.name == "sendvis_cont")
					TakeFood(FoodType.SENDVIS, sendvis);
			}
			// The CH_plate sits on the plate container's parent. A plate that is not empty is
			// skipped, and the dish stays carried.
			if(cont.tagName == TagName.Plate && hasFood && cont.transform.parent.GetComponent<CH_plate>().isEmpty){
				cont.transform.parent.GetComponent<CH_plate>().AddFood(foodType);
				hasFood = false;
				if(spawnPoint.transform.childCount > 0){
					Destroy(spawnPoint.transform.GetChild(0).gameObject);
				}
			}
		}

		void TakeFood(FoodType type, GameObject food){
			hasFood = true;
			foodType = type;
			GameObject go = Instantiate(food,spawnPoint.transform.position,Quaternion.identity) as GameObject;
			go.transform.SetParent(spawnPoint.transform);
			go.GetComponent<SpriteRenderer>().sortingLayerName = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName;
			go.GetComponent<SpriteRenderer>().sortingOrder =  transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
		}
	}
}
