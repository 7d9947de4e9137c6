/*
 * Each click flips the light. When off, the dark overlay is shown, every object in go and the
 * optional additional object are hidden, and the switch shows offSprite; the next click reverses
 * all of this.
 */
using UnityEngine;
namespace Zalmera{
public class LightSwitch : MonoBehaviour {
		private	bool isOff;
		private	PickController pc;
		public	GameObject dark;
		public	GameObject additional;
		public	Sprite onSprite;
		public	Sprite offSprite;
		public	GameObject[] go;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnMouseDown += OnClick;
		}
		void OnClick(){
			isOff = !isOff;
			dark.SetActive(isOff);
			foreach (var item in go) {
				item.SetActive(!isOff);
			}
			if(isOff){
				transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = offSprite; 
			}
			else{
				transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = onSprite; 
			}
			if(additional != null){
					additional.SetActive(!isOff);
			
		
			}
			

		}
	}
}
