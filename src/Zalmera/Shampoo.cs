/*
 * Spawns a bubbles prefab on a CharHat slot when the shampoo is dragged over it. hasBubbles is set
 * on the first spawn and cleared when the drag leaves every container, so the effect appears at
 * most once per hover. A slot that already has a child, such as earlier bubbles, gets none.
 */
using UnityEngine;

namespace Zalmera
{
	public class Shampoo : MonoBehaviour {

		private PickController pc;
        private bool hasBubbles;
        public GameObject ps;
        private GameObject _ps;

        #region Unity methods

        #endregion
        // Use this for initialization
        void Start () 
		{
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += OnHover;
            pc.OnMouseDragNoCollHit += OffHover;
		}

        private void OnHover(Container cont)
        {
            // The shampoo is skipped when the slot's great-grandparent is a Container named
            // "showercont" and the Shower on that object's parent is on.
            if ((cont.transform.parent != null && cont.transform.parent.parent != null && cont.transform.parent.parent.parent != null && cont.transform.parent.parent.parent.GetComponent<Container>() != null)
                && 
                (cont.transform.parent.parent.parent.GetComponent<Container>()).name == "showercont"
                && 
                (cont.transform.parent.parent.parent.parent.GetComponent<Shower>().isOn))
                return ;

            // childCount is checked before the new instance is parented to the slot, so this check
            // limits each slot to one bubbles object.
            if (!hasBubbles && cont.tagName == TagName.CharHat && cont.transform.childCount == 0)
            {
                hasBubbles = true;
                _ps = Instantiate(ps, cont.transform.position, ps.transform.rotation) as GameObject;
                _ps.transform.SetParent(cont.transform);
                // Emission is switched on for the instance's first two children. Shower switches
                // the same two off.
                _ps.transform.GetChild(0).GetComponent<ParticleSystem>().enableEmission = true;
                _ps.transform.GetChild(1).GetComponent<ParticleSystem>().enableEmission = true;
            }

        }

        private void OffHover()
        {
            hasBubbles = false;
        }      
        
        #region Editor methods

        #endregion
    }
}
