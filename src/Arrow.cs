/*
 * Swaps a SpriteRenderer between Sprite1 and Sprite2 every FlickerTime seconds. Each time the
 * object is enabled, it starts a coroutine that loops forever.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour 
{

    SpriteRenderer ren;
    public Sprite Sprite1;
    public Sprite Sprite2;

    public float FlickerTime = 0.6f;

    IEnumerator BeginFlicker()
    {
        while (true)
        {
            yield return new WaitForSeconds(FlickerTime);

            // Any sprite other than Sprite1, including whatever the renderer starts with, becomes
            // Sprite1 on the first tick.
            if (ren.sprite == Sprite1)
            {
                ren.sprite = Sprite2;
            }
            else
            {
                ren.sprite = Sprite1;
            }
        }

    }

	void OnEnable() 
    {
        ren = gameObject.GetComponent<SpriteRenderer>();

        StartCoroutine(BeginFlicker());
	}

}
