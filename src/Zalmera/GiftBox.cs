/*
 * Holds the child BoxCollider2D slots found at Awake. AddGift first destroys the first child in
 * each slot, then reparents each given gift into the next slot in order, centres it and resets its
 * sprite sorting. Finally it empties the caller's list.
 */
using Zalmera;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class GiftBox : MonoBehaviour {

        public int added;
        public List<BoxCollider2D> contList = new List<BoxCollider2D>();
        
        // Use this for initialization
        void Awake ()
        {
            added = 0;
            foreach (BoxCollider2D bc2d in GetComponentsInChildren<BoxCollider2D>())
            {
                contList.Add(bc2d);
            }
        }
        
        public void AddGift(List<GameObject> listGift )
        {
            added = 0;
            foreach (BoxCollider2D bc2d in contList)
            {
                if (bc2d.transform.childCount != 0)
                    Destroy(bc2d.transform.GetChild(0).gameObject);
            }
            foreach (GameObject gam in listGift)
            {
                // Gift k goes to slot k, so a list longer than contList throws an out-of-range
                // exception.
                gam.transform.SetParent(contList[added].transform);
                gam.transform.localPosition = Vector3.zero;
                gam.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = "S_PICK";
                gam.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 0;
                added++;
            }
            listGift.Clear();
        }
    }
}
