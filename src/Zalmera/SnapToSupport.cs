/*
 * Hangs a draggable item on the first registered ItemSupport segment in range. While dragging it
 * only previews the attach point. On release within 0.4 it parents the item to the support, makes
 * its Rigidbody2D kinematic and sets a sorting order from where it hangs. Start runs the release
 * logic once, so items placed near a rail begin hanging.
 */
namespace Zalmera
{
using UnityEngine;
using System.Collections.Generic;

  	public class SnapToSupport: MonoBehaviour 
	{
    	public static List<ItemSupport> supports = new List<ItemSupport>();
		public bool snapped;
		public float Distance = 1f;
		private bool First = true;	
		
    	/// <summary>
    	/// Checks the parent rather than the snapped field, so it only reports an item that was
    	/// released onto a support.
    	/// </summary>
    	public bool IsSnapped
    	{
      		get
            {
                foreach (var support in supports)
                {
                    if (support.transform == transform.parent)
                    {
                        return true;
                    }
                }

                return false;
            }
    	}

    	void OnDraggHandler()
    	{ 
			Vector3 p = transform.position;

	  		// The first support within Distance wins. snapped ends false when no support is in
	  		// range and stays unchanged when the list is empty.
	  		foreach (var support in supports)
      		{
				Vector3 posAttach = Vector3.zero;
				float d = support.FindDistanceToSegment(p, ref posAttach);

          		if (d < Distance)
				{
					snapped = true;

					transform.position = posAttach;
					
					if(support.FlipOnSnap)
                       transform.localScale = new Vector3(-1,1,1);
                    else
                       transform.localScale = new Vector3(1,1,1);
		    		return;
				}
				else
				{
					snapped = false;
				}
			}
		}
		public void OnMouseUpHandler()
    	{  
      		// Items parented under a Clothing are left where they are.
      		if( (transform.parent != null) && (transform.parent.GetComponent<Clothing>() != null) )
			{
				return;
			}

			Vector3 p = transform.position;
			
	  		foreach (var support in supports)
      		{
				Vector3 posAttach = Vector3.zero;
				float d = support.FindDistanceToSegment(p, ref posAttach);

          		if (d<0.4f)
				{
					// The first successful snap, normally the one run from Start, plays no sound.
					if(First)
					{
						First = false;
					}
					else
					{
						SoundManager.Instance.Play(SoundManager.SoundType.Effect,"put outfit hanger back to closet", 1);
					}
					
					transform.position = posAttach;

					transform.parent = support.transform;

					rigid.isKinematic = true;

					if(support.FlipOnSnap)
                       transform.localScale = new Vector3(-1,1,1);
                    else
                       transform.localScale = new Vector3(1,1,1);

			  		float dof = Vector3.Distance(support.end.position, support.start.position);

                    float dp = Vector3.Distance(support.start.position, posAttach);

                    // The order follows how far along the segment the attach point sits. For
                    // example, with start_order 0, end_order 10 and the point 55% along, Lerp
                    // gives 5.5 and the cast truncates it to 5.
                    int order = (int) Mathf.Lerp((float) support.start_order, (float) support.end_order, dp / dof);

                    SpriteRenderer[] renderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
                    foreach (var rend in renderers)
                    {
                       rend.sortingOrder = order; 
                    }
					
					setup.HangedSetup(order);
					
		    		snapped = true;
                    return;
				}
			}

			// When nothing is in range, the item is unflipped and its parent is left unchanged.
			transform.localScale = new Vector3(1,1,1);
		}
		
		void Down()
		{
			Vector3 p = transform.position;

	  		// Near a support, picking up plays the take-from-closet sound; otherwise it plays the
	  		// generic pick-up sound.
	  		foreach (var support in supports)
        	{
				Vector3 posAttach = Vector3.zero;
                float d = support.FindDistanceToSegment(p, ref posAttach);

          		if (d < Distance)
				{
						SoundManager.Instance.Play(SoundManager.SoundType.Effect,"take outfit hanger from closet", 1);
						return;
				}
			}
			
			SoundManager.Instance.Play(SoundManager.SoundType.Effect,"pick up clothes - generic op1", 1);
		}

		PickController pc;
		Rigidbody2D rigid;
		ClothSetup setup;

		void Start () 
		{
			Help.FillComponent(gameObject, ref pc);
			Help.FillComponent(gameObject, ref rigid);
			Help.FillComponent(gameObject, ref setup);

	   		// The handlers use rigid and setup, so those references are filled before subscribing.
	   		pc.OnMouseDrag += OnDraggHandler;
			pc.OnMouseUp += OnMouseUpHandler;
			pc.OnMouseDown += Down;

	   		OnMouseUpHandler();
		}
		
	}
}
