/*
 * Shows a paper roll running out and being refilled. After each spawn by the paper's
 * ObjectSpawner, a count of zero switches to emptySprite and, if newPos is set, moves the roll.
 * Dropping an object into this container refills it: the spawn count goes back to 5, the full
 * sprite and original position return, and the dropped object's SelfDestroy is called.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Zalmera
{
	public class ToiletPaper : MonoBehaviour 
	{
        Container cont;
        public GameObject paper;
        public Sprite emptySprite;
        Sprite fullSprite;
        public Vector2 newPos;
        Vector3 oldPos;

        #region Unity methods

        #endregion
        // Use this for initialization
        void Start () 
		{
            cont = GetComponent<Container>();
            cont.OnReceivedObject += HandleOnRvicedObject;
            paper.GetComponent<ObjectSpawner>().OnObjSpawn += OnObjsSpawn;
            // The sprite set in the scene is kept as the full look that a refill restores.
            fullSprite = GetComponent<SpriteRenderer>().sprite;
            oldPos = transform.localPosition;
            
		}

        private void HandleOnRvicedObject(PickController pc)
        {
            // A refill always sets the count to 5, whatever it was before.
            paper.GetComponent<ObjectSpawner>().nrOfSpawns = 5;
            GetComponent<SpriteRenderer>().sprite = fullSprite;
            transform.localPosition = oldPos;
            pc.SelfDestroy();
        }

        private void OnObjsSpawn(GameObject obj)
        {
            // Only a count of exactly zero, as read after a spawn, switches to the empty look.
            if(paper.GetComponent<ObjectSpawner>().nrOfSpawns == 0)
            {
                ChangeSprite();
            }
        }

        void ChangeSprite()
        {
            GetComponent<SpriteRenderer>().sprite = emptySprite;
            // A newPos of (0, 0) means "stay in place", so the origin itself can never be used as
            // a target.
            if (newPos.x != 0 || newPos.y != 0)
            {
                transform.localPosition = new Vector3(newPos.x, newPos.y, transform.localPosition.z);
            }
        }
        #region Editor methods

        #endregion
    }
}
