/*
 * Fades a full-screen UISprite between opaque and transparent with a coroutine. It fades in on
 * start and, on request, fades out before optionally loading a scene; done turns true when a fade
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour
{
    public UISprite fadePlane;
    public bool done = false;
	
	void Start ()
	{
		fadePlane.gameObject.SetActive(true);
		FadeIn();
	}
	
    void FadeIn()
    {
        StartCoroutine(fadeToAlpha(0, null, true));   
    }

    public void FadeOut(string sceneToLoad, bool inactivateWhenDone)
    {
        done = false;
        fadePlane.gameObject.SetActive(true);
        StartCoroutine(fadeToAlpha(1, sceneToLoad, inactivateWhenDone));   
    }

    protected virtual void OnFade(float factor)
    {

    }

    private IEnumerator fadeToAlpha(float alpha, string sceneToLoad, bool inactivate)
    {
        yield return new WaitForEndOfFrame();

        Color color = Color.white;

        // Starts from the opposite alpha, so a fade always covers the full range rather than
        // starting from the sprite's current alpha.
        color.a = 1 - alpha;

        while(fadePlane.color.a != alpha)
        {
            // Moves five alpha units per second, so a full fade takes about 0.2 seconds;
            // MoveTowards lands exactly on the target, which ends the loop.
            color.a = Mathf.MoveTowards(color.a, alpha, Time.deltaTime * 5);
            OnFade(color.a);
            fadePlane.color = color;

            yield return new WaitForEndOfFrame();
        }

        done = true;

        if (inactivate)
            fadePlane.gameObject.SetActive(false);
        
        if(sceneToLoad != null)
            Application.LoadLevel(sceneToLoad);
    }
}
