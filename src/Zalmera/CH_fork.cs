/*
 * Drives a draggable fork that picks up food and feeds it to a character. Dragged over a plate
 * with food, it takes one bite from the plate and spawns matching food on its spawn point. Over a
 * food source, it spawns food after a short delay, chosen by the source's object name. Held over
 * the mouth for half a second, it eats the food; leaving all colliders cancels the pending bite.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera{
	public class CH_fork : MonoBehaviour {
		private	PickController pc;
		private	GameObject spawnPoint;
		/// <summary>
		/// True from a pickup until Eat runs. Every pickup branch checks it, so a second piece is
		/// never spawned while one is on the fork.
		/// </summary>
		private	bool	hasFood;
		public	GameObject homar;
		public	GameObject salad;
		public	GameObject spaghete;
		public	GameObject friptura;
		public	GameObject sendvis;
		private	bool isHover;
		private	AudioController ac;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			spawnPoint = transform.GetChild(1).gameObject;
			pc.OnMouseDragCollHit += HandleOnHover;
			pc.OnMouseDragNoCollHit += HandleOnNoHIt;
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,"eat 4");
		}

		void HandleOnHover (Container cont)
		{
			// The plate component sits on the container's parent. A plate whose foodType is EMPTY
			// matches no branch, so nothing is taken.
			if(cont.tagName == TagName.Plate){
				if(!cont.transform.parent.GetComponent<CH_plate>().isEmpty){
					if(cont.transform.parent.GetComponent<CH_plate>().foodType == CH_plate.FoodType.HOMAR && !hasFood){
						hasFood = true;
						cont.transform.parent.GetComponent<CH_plate>().RemoveFood();
						GenerateFood(homar);
					}
					else if(cont.transform.parent.GetComponent<CH_plate>().foodType == CH_plate.FoodType.SALATA && !hasFood){
						hasFood = true;
						cont.transform.parent.GetComponent<CH_plate>().RemoveFood();
						GenerateFood(salad);
					}
					else if(cont.transform.parent.GetComponent<CH_plate>().foodType == CH_plate.FoodType.FRIPTURA && !hasFood){
						hasFood = true;
						cont.transform.parent.GetComponent<CH_plate>().RemoveFood();
						GenerateFood(friptura);
					}
					else if(cont.transform.parent.GetComponent<CH_plate>().foodType == CH_plate.FoodType.SPAGHETE && !hasFood){
						hasFood = true;
						cont.transform.parent.GetComponent<CH_plate>().RemoveFood();
						GenerateFood(spaghete);
					}	
					else if(cont.transform.parent.GetComponent<CH_plate>().foodType == CH_plate.FoodType.SENDVIS && !hasFood){
						hasFood = true;
						cont.transform.parent.GetComponent<CH_plate>().RemoveFood();
						GenerateFood(sendvis);
					}
				}
			}

			if(cont.tagName == TagName.CollectFood && !hasFood){
				StartCoroutine(PutFoodOnPolonic(cont));
			}
			if(cont.tagName == TagName.CharMouth){
				if(hasFood){
					isHover = true;
					// Schedules the bite rather than eating at once, so the fork must stay over
					// the mouth; HandleOnNoHIt cancels it if the fork leaves.
					Invoke("Eat",0.5f);
				}
			}
		}

		void Eat(){
			// Clears any further Eat calls queued by repeated hover events, so one stay over the
			// mouth eats only once.
			CancelInvoke("Eat");
			ac.Play();
			hasFood = false;
			// Spawned food is the spawn point's first child, as placed by GenerateFood.
			if(spawnPoint.transform.childCount > 0){
				Destroy(spawnPoint.transform.GetChild(0).gameObject);
			}
		}
		void HandleOnNoHIt ()
		{
			if(isHover){
				CancelInvoke("Eat");
				isHover = false;
			}
		}

		IEnumerator PutFoodOnPolonic(Container cont){
			// hasFood is checked after the 0.2 second wait, so if several coroutines were started,
			// only the first to finish spawns food.
			yield return new WaitForSeconds(0.2f);
			if(cont.name == "friptura_cont" && !hasFood){
				hasFood = true;
				GenerateFood(friptura);
			}
			else if(cont.name == "salad_cont" && !hasFood){
				hasFood = true;
				GenerateFood(salad);
			}
			else if(cont.name == "homar_cont" && !hasFood){
				hasFood = true;
				GenerateFood(homar);
			}
			else if(cont.name == "spaghete_cont" && !hasFood){
				hasFood = true;
				GenerateFood(spaghete);
			}
			else if(cont.name == "sendvis_cont" && !hasFood){
				hasFood = true;
				GenerateFood(sendvis);
			}
		}

		void GenerateFood(GameObject food){
			SoundManager.Instance.Play(SoundManager.SoundType.Effect,"pick up food with fork");
			// Food is parented to the spawn point so it follows the fork and Eat can find it. Its
			// sorting layer and order are copied from the fork's own sprite (child 0), so it draws
			// at the same depth.
			GameObject go = Instantiate(food,spawnPoint.transform.position,Quaternion.identity) as GameObject;
			go.transform.SetParent(spawnPoint.transform);
			go.GetComponent<SpriteRenderer>().sortingLayerName = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName;
			go.GetComponent<SpriteRenderer>().sortingOrder =  transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
		}
	}
}
