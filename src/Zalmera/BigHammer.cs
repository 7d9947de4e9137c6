/*
 * Turns this object into a hammer. When its PickController reports a drag collision with a
 * HammerHG container, it hides its first child and shows child 11 of the container's parent. It
 * plays that parent's "Hit" animation 0.5 s later, then restores both 1 s after that.
 */
using UnityEngine;

namespace Zalmera
{
	public class BigHammer : MonoBehaviour
	{
		
		private PickController pc;
		private Animator anim;
		/// <summary>
		/// Blocks repeat triggers until MakeVisible clears it.
		/// </summary>
		private bool hovered;
		
		private void Start()
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDragCollHit += OnHover;
		}
		
		private void OnHover(Container cont)
		{
			if(cont.tagName == TagName.HammerHG && !hovered)
			{
				hovered = true;
				
				transform.GetChild(0).gameObject.SetActive(false);
				
				cont.transform.parent.GetChild(11).gameObject.SetActive(true);
				anim = cont.transform.parent.GetComponent<Animator>();
				
				Invoke("StartAnim", 0.5f);
			}
		}
		
		private void StartAnim()
		{
			CancelInvoke("StartAnim");
			
			anim.Play("Hit");
			
			Invoke("MakeVisible", 1.0f);
		}
		
		private void MakeVisible()
		{
			transform.GetChild(0).gameObject.SetActive(true);
			
			anim.transform.GetChild(11).gameObject.SetActive(false);
			
			hovered = false;
		}
		
	}
}
