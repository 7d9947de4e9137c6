/*
 * Keeps a main canvas alive across scenes that opens and hides the cross-promotion and
 * parental-control screens. It also keeps the promotion icons in step with the games list loaded
 * by ParseManager. Initialize must be called to hook the scene-load and request-complete events.
 * Each completed batch of requests may show the banner in the menu, then creates or reuses icons
 * one per frame. Returning to the menu resets the screens and starts ParseManager again, which
 * leads back to the request handler.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TheNextFlow.UnityPlugins;

namespace Zalmera
{
public class UICanvasMainScene : MonoBehaviour {

	public static UICanvasMainScene Instance;

	public UIPopUpBanner popUpBanner;
	public UIScreenCrossPromo screenCrossPromo;
	public UIScreenParentalControl screenParentalControl;
	public UIIconCrossPromo crossPromoIconPrefab;

	public UIIconCrossPromo SelectedItem{ get; set;}

	void Awake(){
		// Kept across scene loads, so Instance and its subscriptions outlive scene changes.
		DontDestroyOnLoad (this.gameObject);

		Instance = this;

		// The true argument includes inactive children, so every screen and popup starts hidden.
		UIScreen[] screens = GetComponentsInChildren<UIScreen>(true);
		foreach (var item in screens) {
			item.Hide ();
		}

		UIPopup[] popups = GetComponentsInChildren<UIPopup>(true);
		foreach (var item in popups) {
			item.Hide ();
		}
	}

	void OnDestroy(){
		EventsManager.Instance.OnLoadScene -= HandleLoadScene;
		SceneManager.sceneLoaded -= HandleLoadedScene;
        // Any exception from the ParseManager unsubscription is swallowed so destruction carries
        // on.
        try
        {
            Singleton<ParseManager>.instance.OnCompleteAllRequests -= HandleCompleteAllRequests;
        }
        catch { }
    }
	
	public void Initialize()
	{
        Debug.Log("### MAIN CANVAS: Start initilization...");
        EventsManager.Instance.OnLoadScene += HandleLoadScene;
        Singleton<ParseManager>.instance.OnCompleteAllRequests += HandleCompleteAllRequests;
	}

	public void ShowScreen(UIScreen.Type type)
	{
		switch (type) {
		case UIScreen.Type.CrossPromo:
			screenCrossPromo.Show ();
			break;
		case UIScreen.Type.ParentalControl:
			screenParentalControl.Show ();
			break;
		}
	}

	public void HideScreen(UIScreen.Type type)
	{
		switch (type) {
		case UIScreen.Type.CrossPromo:
			screenCrossPromo.Hide ();
			break;
		case UIScreen.Type.ParentalControl:
			screenParentalControl.Hide ();
			break;
		}
	}

	public void ConnectionError()
	{
		MobileNativePopups.OpenAlertDialog
		(
			"No Internet detected",
			"wow.. can't find a connection. Please connect to internet",
			"OK",
			delegate 
			{
				Debug.Log( "Ok was pressed" );
			}
		);
	}

	void GetNewItem()
	{
		UIIconCrossPromo item = null;
		// Reuses the first icon marked usable, making it visible and taking it out of the free
		// pool.
		foreach(var child in screenCrossPromo.bottomContent.GetComponentsInChildren<UIIconCrossPromo>(true)){
			if(child.CanBeUsed){
				item = child;
                item.CanBeUsed = false;
                item.Visibility = true;
                return;
			}
		}

        // With no free icon, a new hidden one is created and named from the prefix plus the
        // current icon count, e.g. the prefix plus "3" when three icons exist.
        int number = screenCrossPromo.bottomContent.GetComponentsInChildren<UIIconCrossPromo>(true).Length;
		
        item = (UIIconCrossPromo)Instantiate(crossPromoIconPrefab, screenCrossPromo.bottomContent.transform);
        item.uniqueID = Singleton<ParseManager>.instance.GetGameItemNamePrefix + number.ToString();
        item.name = Singleton<ParseManager>.instance.GetGameItemNamePrefix + number.ToString();
        item.transform.localScale = Vector3.one;
        item.CanBeUsed = false;
        item.Visibility = false;
    }

	void Reset()
	{   
		screenCrossPromo.Reset ();
		popUpBanner.Reset ();

		popUpBanner.Hide ();

        Singleton<ParseManager>.instance.Initialize();
    }

	IEnumerator YInstantiateCrossPromoIcons()
	{
        int countGamesList = Singleton<ParseManager>.instance.GetGamesList.Count;
        int countChilds = screenCrossPromo.bottomContent.GetComponentsInChildren<UIIconCrossPromo>(true).Length;
        int count = 0;

        // Calls GetNewItem once for the larger of the game count and the icon count, e.g. 5 games
        // and 3 icons give 5 calls.
        if (countGamesList > countChilds)
        {
            count = countGamesList;
        }
        else
        {
            count = countChilds;
        }

        for (int i = 0; i < count; i++)
		{
            GetNewItem();
            yield return null;
		}    
	}

    void HandleLoadedScene(UnityEngine.SceneManagement.Scene arg0, LoadSceneMode arg1)
    {
        if(arg0.buildIndex == 1)
        {
            // Removing before adding leaves exactly one OnLoadScene subscription, however often
            // build index 1 loads.
            EventsManager.Instance.OnLoadScene -= HandleLoadScene;
            EventsManager.Instance.OnLoadScene += HandleLoadScene;
        }
    }

    void HandleLoadScene (Scene.Type scene)
	{
        // The same remove-then-add step keeps a single sceneLoaded handler.
        SceneManager.sceneLoaded -= HandleLoadedScene;
        SceneManager.sceneLoaded += HandleLoadedScene;

		popUpBanner.Hide();

		switch (scene) {
		case Scene.Type.MainMenu:
			Reset ();
			break;
		default:
			;
			break;
		}

	}

    void HandleCompleteAllRequests(ParseManager.RequestResult result)
    {
        Debug.Log("### MAIN CANVAS: complete all requests - " + result + " - " + ScreenManager.Instance.SelectedScene);

        // The banner appears only after a successful batch while the menu scene is selected; a failed
        // batch shows the connection alert.
        if (result == ParseManager.RequestResult.Success && ScreenManager.Instance.SelectedScene == Scene.Type.MainMenu)
        {
            popUpBanner.Show();
        }
        else if (result != ParseManager.RequestResult.Success)
            ConnectionError();

        StopCoroutine("YInstantiateCrossPromoIcons");
        StartCoroutine("YInstantiateCrossPromoIcons");
    }

}
}
