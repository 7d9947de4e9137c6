/*
 * Collects a heart unless the hearts bar is full: Collect disables its collider, bumps and saves
 * the hearts count, plays a sound, lifts the sprite onto the UI sorting layer, plays its scale
 * animation, shows the hearts menu and raises the move-heart event half a second later.
 * AnimGoToSlot glides the heart onto a target slot, then reveals that slot's Image, requests a
 * heart-bar check and deactivates the heart.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
public class Heart : MonoBehaviour
{
    public Heart()
    {
    }

    private void CompleteAnim() {
        EventsManager.Instance.TriggerMoveHeart(gameObject);
    }

    public void Collect(){
        if (GameManager.Instance.HeartsBarIsFull){
            return;
        }

        GetComponent<BoxCollider2D>().enabled = false;
        GameManager.Instance.HeartsCollected++;
        SaveManager.Instance.SaveGame();
        SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Get Heart");
        SpriteRenderer rend = this.GetComponentInChildren<SpriteRenderer>();
        rend.sortingLayerName = "UI";
        rend.sortingOrder = 10;
        GetComponent<Animator>().Play("scale");
        EventsManager.Instance.TriggerShowHeartsMenu();
        Invoke("CompleteAnim", 0.5f);
        
    }

    public void AnimGoToSlot(Transform target){
        StartCoroutine(YAnim(target));
    }

    IEnumerator YAnim(Transform target)
    {
        float counter = 0.0f;
        Vector3 from = transform.position;
        while (counter < 1f)
        {
            // A fixed step per frame, so the flight takes about 20 frames whatever the frame rate.
            counter += 0.05f;
            transform.position = Vector3.Lerp(from, target.transform.position, counter);
            yield return null;
        }
        target.GetComponent<UnityEngine.UI.Image>().enabled = true;
        EventsManager.Instance.TriggerCheckHeartBar();
        gameObject.SetActive(false);
    }
}
}
