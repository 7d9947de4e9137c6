/*
 * Accepts clothing into the attached Container only if its ClothSetup lists a character type found
 * in charTypes. Rejected items are discarded, accepted ones receive this object's collider box a
 * frame later, and removed ones get their scale reset to one.
 */
namespace Zalmera
{
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


	public class MannequinContainer : MonoBehaviour {
		
		public List<CharController.CharacterType> charTypes;
		
		bool compatable;
		
		public bool Active
		{
			get{ return gameObject.activeSelf; }
			set{ gameObject.SetActive(value);}
		}
		
		void Start()
		{
			GetComponent<Container>().OnReceivedObject += HandleReceivedObject;
			GetComponent<Container>().OnRemovedObject += HandleRemovedObject;
		}
		
		void HandleReceivedObject (PickController pc)
		{
			// Reset for each item so an earlier match doesn't carry over; one shared type is
			// enough.
			compatable = false;
			
			foreach(CharController.CharacterType type in pc.GetComponent<ClothSetup>().compattible_character)
			{
				if(charTypes.Contains(type))
				{
					compatable = true;
				}
			}
			
			if(!compatable)
			{
				GetComponent<Container>().Discard(pc);
			}
			else
			{
				StartCoroutine(timedActivate(pc));
			}
		}
		
		void HandleRemovedObject (PickController pc)
		{
			pc.transform.localScale = Vector3.one;
		}
		
		IEnumerator timedActivate(PickController pc)
		{
			BoxCollider2D bc2d = pc.GetComponent<BoxCollider2D>();
			
			// Copying the box waits until the end of the frame.
			yield return new WaitForEndOfFrame();
			
			bc2d.offset = GetComponent<BoxCollider2D>().offset;
			bc2d.size = GetComponent<BoxCollider2D>().size;
			bc2d.enabled = true;
		}
	}
}
