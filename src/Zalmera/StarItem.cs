/*
 * Flies a star from its spot toward the menu's stars image while shrinking it, then credits one
 * star.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class StarItem : MonoBehaviour 
    {

        IEnumerator GoBar()
        {
            float i = 0;
            Vector3 pos = gameObject.transform.position;
            Vector3 target = MenuCanvas.Instance.StarsImage.transform.position;

            while(i < 1f)
            {
                // The factor 2 makes the flight last about half a second; i may pass 1 on the last
                // frame, and Lerp clamps it.
                i += Time.deltaTime * 2;
                transform.position = Vector3.Lerp(pos, target, i);
                transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
                yield return null;
            }
            // The star is counted, saved and shown only after the flight ends, and then the object
            // is destroyed.
            GameManager.Instance.StarsColected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
            Destroy(this.gameObject);
        }

        public void StarGo()
        {
            StartCoroutine(GoBar());
        }
    }
}
