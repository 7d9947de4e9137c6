/*
 * Runs a suitcase that opens into a clothes browser. When dropped on a Suitcase slot, it shows the
 * open sprite, turns its collider off and activates x, left, right and clothes. CloseSuitcase
 * swaps to the closed sprite, drops the suitcase to y -1.07 and gives the collider newPosBox and
 * newSizBox; HandleOnWasRem restores the saved geometry. clothList mirrors the children of
 * clothes, and i indexes the single garment kept active. Change steps i with wrap-around for
 * SuitcaseButton. Garments dropped into clotheCont are forced into their standing look and
 * appended. Removing a garment rebuilds the list after 0.5 s and shows another one.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Zalmera
{
    public class Suitcase : MonoBehaviour
    {
        public Sprite openSpr;
        public Sprite closedSpr;
        public Sprite defSpr;
        private PickController pc;
        public GameObject x;
        public GameObject left;
        public GameObject right;
        public GameObject clothes;
        public GameObject open;
        /// <summary>
        /// Index into clothList of the garment currently active. It is public, so the inspector
        /// value is its starting point.
        /// </summary>
        public int i;
        public List<GameObject> clothList = new List<GameObject>();
        public Container clotheCont;
        private Vector2 defPosBox;
        private Vector2 defSizBox;
        public Vector2 newPosBox;
        public Vector2 newSizBox;
        private PickController clothPc;
        /// <summary>
        /// Change sets this false and CanChangeAgain restores it 0.3 s later, so rapid taps step
        /// only once per 0.3 s.
        /// </summary>
        private bool canChange = true;
        #region Unity methods

        #endregion
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleOnWasAcc;
            pc.OnWasRemoved += HandleOnWasRem;

            // The original offset and size are saved here so HandleOnWasRem can undo the newPosBox
            // and newSizBox set by CloseSuitcase.
            defPosBox = GetComponent<BoxCollider2D>().offset;
            defSizBox = GetComponent<BoxCollider2D>().size;

            clotheCont.OnReceivedObject += AddCloth;
            clotheCont.OnRemovedObject += RemCloth;

            // Both helpers walk every ClothSetup under clothes, including inactive ones, so
            // calling them per child repeats the same result. In the end only the standing look is
            // active. Each garment also gets the fixed collider that ChangeStance applies to
            // dropped ones.
            foreach (Transform clothe in clothes.transform)
            {
                DisableStatesOfClothes();
                EnableStandingStateOfCloths();
                clothList.Add(clothe.gameObject);
                clothe.GetComponent<BoxCollider2D>().offset = new Vector2(0.002311707f, -0.07833195f);
                clothe.GetComponent<BoxCollider2D>().size = new Vector2(1.487805f, 3.907697f);
            }

            // A suitcase that starts inside a Container is handled as if it had just been accepted
            // there. HandleOnWasAcc still requires the Suitcase tag.
            if(GetComponentInParent<Container>() != null)
            HandleOnWasAcc(GetComponentInParent<Container>());
        }

        private void HandleOnWasAcc(Container cont)
        {
            if (cont.tagName == TagName.Suitcase)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = openSpr;
                GetComponent<BoxCollider2D>().enabled = false;
                x.SetActive(true);
                left.SetActive(true);
                right.SetActive(true);
                clothes.SetActive(true);
                open.SetActive(false);
                // With no garments there is nothing to step through, so the arrows stay hidden.
                if(clothList.Count == 0)
                {
                    left.SetActive(false);
                    right.SetActive(false);
                }
            }
        }

        private void HandleOnWasRem(Container cont)
        {
            if (cont.tagName == TagName.Suitcase)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = defSpr;
                GetComponent<BoxCollider2D>().enabled = true;
                x.SetActive(false);
                left.SetActive(false);
                right.SetActive(false);
                clothes.SetActive(false);
                open.SetActive(false);
                GetComponent<BoxCollider2D>().offset = defPosBox;
                GetComponent<BoxCollider2D>().size = defSizBox;
            }

        }

        public void CloseSuitcase()
        {
            x.SetActive(false);
            left.SetActive(false);
            right.SetActive(false);
            clothes.SetActive(false);
            open.SetActive(true);
            GetComponent<BoxCollider2D>().enabled = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = closedSpr;
            // Only y changes, and OpenSuitcase later resets the whole local position to zero.
            transform.localPosition = new Vector3(transform.localPosition.x, -1.07f, transform.localPosition.z);
            GetComponent<BoxCollider2D>().offset = newPosBox;
            GetComponent<BoxCollider2D>().size = newSizBox;
        }

        public void OpenSuitcase()
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = openSpr;
            GetComponent<BoxCollider2D>().enabled = false;
            x.SetActive(true);
            left.SetActive(true);
            right.SetActive(true);
            clothes.SetActive(true);
            open.SetActive(false);
            // Unlike HandleOnWasAcc, this undoes the y -1.07 drop from CloseSuitcase.
            transform.localPosition = new Vector3(0f,0f,0f);
            if (clothList.Count == 0)
            {
                left.SetActive(false);
                right.SetActive(false);
            }
        }

        private void AddCloth(PickController pc)
        {
            left.SetActive(true);
            right.SetActive(true);
            // A garment still waiting for its stance gets it now, before the next one takes its place.
            if (IsInvoking("ChangeStance"))
                ChangeStance();
            clothPc = pc;
            clothPc.GetComponent<ClothSetup>().standingObject.obj.SetActive(true);
            // The dropped garment takes the sorting order of the nearest parent
            // OverriderSortOrder, with "S_PICK" as the second argument.
            clothPc.SetSortingOrderTo(GetComponentInParent<OverriderSortOrder>().sortingOrder, "S_PICK");
            Invoke("ChangeStance", 0.1f);
            // If garments are already present, the new one is hidden, so the currently shown
            // garment stays the only one visible.
            if(clothList.Count > 0)
            {
               pc.gameObject.SetActive(false);   
            }
            // The list is rebuilt from the current children of clothes, and the dropped garment
            // goes at the end. For example, two children plus a drop give Count 3 with the drop at
            // index 2.
            clothList.Clear();
            foreach (Transform clothe in clothes.transform)
            {
                clothList.Add(clothe.gameObject);
            }
            clothList.Add(clothPc.gameObject);
        }

        /// <summary>
        /// This runs 0.1 s after AddCloth on clothPc. If a second drop arrives within that time,
        /// AddCloth runs it at once for the first garment.
        /// </summary>
        private void ChangeStance()
        {
            ClothSetup cs = clothPc.GetComponent<ClothSetup>();
            cs.foldedObject.obj.SetActive(false);
            cs.hangedObject.obj.SetActive(false);
            cs.sittingObject.obj.SetActive(false);
            cs.sleepingObject.obj.SetActive(false);
            cs.standingObject.obj.SetActive(true);
            clothPc.GetComponent<BoxCollider2D>().offset = new Vector2(0.002311707f, -0.07833195f);
            clothPc.GetComponent<BoxCollider2D>().size = new Vector2(1.487805f, 3.907697f);
        }

        private void RemCloth(PickController pc)
        {
            // The collider stays off during the 0.5 s rebuild in muie. Every branch there turns it
            // back on.
            clotheCont.GetComponent<BoxCollider2D>().enabled = false;
            clothList.Clear();
            Invoke("muie",0.5f);

        }
        void muie()
        {
            foreach (Transform clothe in clothes.transform)
            {
                clothList.Add(clothe.gameObject);
            }
            // No garments are left, so the arrows hide and the method stops after re-enabling the
            // collider.
            if (clothList.Count == 0)
            {
                left.SetActive(false);
                right.SetActive(false);
                clotheCont.GetComponent<BoxCollider2D>().enabled = true;
                return;
            }
            // Example: Count 3 with i = 2 shown; removing that garment leaves Count 2. i equals 2,
            // so index 0 is shown and i resets.
            if (i == clothList.Count)
            {
                print("egal teoretic");
                clothList[0].SetActive(true);
                i = 0;
            }
            else
            {
                // Example: Count 3 with i = 0; after a removal Count is 2, i becomes 1 and
                // clothList[1] is shown. If i reaches or passes Count, the list wraps to 0.
                i++;
                if (i > clothList.Count || i == clothList.Count)
                {
                    clothList[0].SetActive(true);
                    i = 0;
                }
                else
                {
                    clothList[i].SetActive(true);
                }
            }
            clotheCont.GetComponent<BoxCollider2D>().enabled = true;
        }
        private void CanChangeAgain()
        {
            canChange = true;
        }
        /// <summary>
        /// stepBack false steps forward and stepBack true steps back, wrapping at both ends. Example:
        /// Count 3, i = 2, forward hides index 2, shows index 0 and sets i to 0. Stepping back from
        /// 0 goes to 2. An empty list returns before the debounce is touched.
        /// </summary>
        public void Change(bool stepBack = false)
        {
            if (clothList.Count == 0)
                return;
            if (canChange)
            {
                canChange = false;
                Invoke("CanChangeAgain", 0.3f);

                if (!stepBack)
                {
                    if (i == clothList.Count - 1)
                    {
                        clothList[i].SetActive(false);
                        clothList[0].SetActive(true);
                        i = 0;

                    }
                    else
                    {
                        clothList[i].SetActive(false);
                        i++;
                        clothList[i].SetActive(true);
                    }
                }
                else
                {
                    if (i == 0)//vreau sa ma intorc la ultima
                    {
                        clothList[0].SetActive(false);
                        clothList[clothList.Count - 1].SetActive(true);
                        i = clothList.Count - 1;
                    }
                    else
                    {
                        clothList[i].SetActive(false);
                        i--;
                        clothList[i].SetActive(true);
                    }
                }
            }
        }
        private void EnableStandingStateOfCloths()
        {
            var children = clothes.GetComponentsInChildren<ClothSetup>(true);

            foreach (var clothSetup in children)
            {
                clothSetup.standingObject.obj.SetActive(true);
            }
        }
        /// <summary>
        /// All five looks of every garment are switched off, including inactive garments, because
        /// of the true argument.
        /// </summary>
        private void DisableStatesOfClothes()
        {
            var children = clothes.GetComponentsInChildren<ClothSetup>(true);

            foreach (var clothSetup in children)
            {
                clothSetup.standingObject.obj.SetActive(false);
                clothSetup.sittingObject.obj.SetActive(false);
                clothSetup.sleepingObject.obj.SetActive(false);
                clothSetup.foldedObject.obj.SetActive(false);
                clothSetup.hangedObject.obj.SetActive(false);
            }
        }

        #region Editor methods

        #endregion
    }
}
