/*
 * Each physics step a collider stays in this trigger, its movable pickable object not held by a
 * Container shifts 0.24 units along x.
 */
using UnityEngine;
using Zalmera;

public class PushoutArea : MonoBehaviour
{
	
	private void OnTriggerStay2D(Collider2D collider)
	{
		PickController pc = collider.GetComponent<PickController>();
		Vector3 newPos = pc.transform.position;
		newPos.x = newPos.x + 0.24f;
		if(pc.GetComponentInParent<Container>() == null)
		{
			if(!pc.disableMove)
				pc.transform.position = newPos;
		}
	}
}
