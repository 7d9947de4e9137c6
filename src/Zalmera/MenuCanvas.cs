/*
 * Drives the in-game menu canvas. It scales the UI to a 1280×960 reference, finds its child
 * MenuLayout panels and MenuButtons once in Awake, and switches which layout is open when buttons
 * are pressed. Whenever the menu goes from no open layout to some, or back, it raises
 * LayoutsStatusChanged and animates ScreenManager's transform by menuHeight, tracking the offset
 * in bonusHeight. Items can be rendered by ScreenshotCamera into a RenderTexture and added to a
 * layout. The home button remembers the current scene so Restore can return to it, and scene loads
 * show or hide the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalmera;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;

namespace Zalmera
{
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(CanvasScaler))]
    public class MenuCanvas : MonoBehaviour
    {
        private const int XREZ = 1280;
        private const int YREZ = 960;

        public static MenuCanvas Instance;
        /// <summary>
        /// Current animated offset, running from 0 (closed) to menuHeight (open); HideMenu tests it
        /// for equality with menuHeight to decide whether to move back.
        /// </summary>
        public float bonusHeight;
        public float menuHeight;
        public Text StarsAmmount;
        public Image StarsImage;

        private CanvasScaler scaler;
        /// <summary>
        /// Collected once in Awake, so layouts added later are not seen by any of the lookups
        /// below.
        /// </summary>
        private MenuLayout[] childLayout;
        private MenuButton[] menuButtons;
        EventSystem eventSystem;
        public Camera ScreenshotCamera;
        Texture2D tex;
        public bool MenuIsActive = false;

        float InitialCameraPos = 0.0f;

        [HideInInspector]
        public bool CameraMoving = false;
        /// <summary>
        /// Counter used only to give each RenderTexture a distinct name.
        /// </summary>
        int countTexture = 0;

        /// <summary>
        /// Checks isHidden on each layout, a different member from the IsVisible used by
        /// IsAnyLayoutVisible and the swap methods.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                foreach (MenuLayout layout in childLayout)
                {
                    if (layout != null && layout.isHidden == false)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsMenuInMotion
        {
            get
            {
                foreach (MenuLayout layout in childLayout)
                {
                    if (layout != null && layout.IsMoving == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public GameObject big_prefab;
        public GameObject medium_prefab;
        public GameObject small_prefab;

        public System.Action StarsAmmountChanged;
        /// <summary>
        /// Progress per second for MoveCamera, before the opening or closing adjustment is applied.
        /// </summary>
        public float SwapSpeed;
        EventSystem eventsystem;
        Vector3 initialPos;

        public System.Action<GameObject> OnAddToMenu;

        /// <summary>
        /// Scene left through the home button; MainMenu here means Restore has nothing to return
        /// to.
        /// </summary>
        private Scene.Type saved;

        public System.Action<bool> LayoutsStatusChanged;

        private void Awake()
        {
            Instance = this;
            // The scaler is configured right after this, so the whole canvas scales from the
            // 1280×960 reference regardless of screen size.
            Help.FillComponent(gameObject, ref scaler);
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            scaler.referenceResolution = new Vector2(XREZ, YREZ);
            childLayout = gameObject.GetComponentsInChildren<MenuLayout>();
            menuButtons = gameObject.GetComponentsInChildren<MenuButton>();
            eventSystem = EventSystem.current;
            eventsystem = FindObjectOfType<EventSystem>();
        }

        public void UpdateStarsAmmount()
        {
            StarsAmmount.text = "X" + GameManager.Instance.StarsColected;
            if (StarsAmmountChanged != null)
                StarsAmmountChanged();
        }

        private void Start()
        {
            foreach (MenuLayout layout in childLayout)
            {
                // Every layout gets the reference width, matching the scaler's reference
                // resolution.
                layout.SetWidth(XREZ);
            }

            if (menuButtons == null || menuButtons.Length == 0)
                InitialCameraPos = ScreenManager.Instance.transform.position.y;

            UpdateStarsAmmount();

            // The menu is hidden first and the subscription is added after, so later scene loads
            // decide whether it shows.
            HideMenu();
            EventsManager.Instance.OnLoadScene += SceneChanged;
        }

        /// <summary>
        /// When status is true (layouts opened), the target moves down by menuHeight and
        /// bonusHeight rises to menuHeight; when false, both move back. Opening uses SwapSpeed/1.05
        /// and closing uses SwapSpeed*1.95, so with a SwapSpeed of 2 opening takes about 0.53 s and
        /// closing about 0.26 s.
        /// </summary>
        IEnumerator MoveCamera(bool status)
        {
            CameraMoving = true;
            float progress = 0.0f;
            Vector3 Start = ScreenManager.Instance.transform.position;
            Vector3 Stop = Start;

            if (status)
            {
                Stop.y -= menuHeight;
            }
            else
            {
                Stop.y += menuHeight;
            }

            float Speed = SwapSpeed;

            if (status)
            {
                Speed = Speed / 1.05f;
            }
            else
            {
                Speed = Speed * 1.95f;
            }

            while (progress < 1.0f)
            {
                progress += Speed * Time.deltaTime;

                // Clamping makes the last frame land exactly on Stop, with bonusHeight exactly on
                // 0 or menuHeight, which the equality test in HideMenu relies on.
                if (progress > 1.0f)
                {
                    progress = 1.0f;
                }

                if (status)
                {
                    bonusHeight = Mathf.Lerp(0, menuHeight, progress);
                }
                else
                {
                    bonusHeight = Mathf.Lerp(menuHeight, 0, progress);
                }

                ScreenManager.Instance.transform.position = Vector3.Lerp(Start, Stop, progress);
                // Advances one step per frame; CameraMoving stays true until the loop ends, which
                // blocks CanPressButton.
                yield return null;
            }
            CameraMoving = false;
        }

        void StatusChanged(bool status)
        {
            StartCoroutine(MoveCamera(status));
        }

        /// <summary>
        /// Any scene other than the main menu shows the menu, and MenuIsActive keeps it from being
        /// shown twice.
        /// </summary>
        void SceneChanged(Scene.Type type)
        {
            if (type == Scene.Type.MainMenu)
            {
                HideMenu();
            }
            else
            {
                if (!MenuIsActive)
                    ShowMenu();
            }
        }



        /// <summary>
        /// Determines whether this instance is mouse over a game object with the specific component T
        /// </summary>
        public bool IsOverGameObject<T>(ref T Obj)
        {
            // Pointer id 0 is the mouse or first touch, and the raycast then uses the mouse
            // position. Results are scanned in RaycastAll order and the first hit carrying T wins.
            // Obj is overwritten on each hit checked, so after a false return with hits it holds
            // the last failed lookup.
            if (eventsystem.IsPointerOverGameObject(0))
            {
                PointerEventData ped = new PointerEventData(EventSystem.current);
                ped.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                List<RaycastResult> results = new List<RaycastResult>();
                eventsystem.RaycastAll(ped, results);

                if (results.Count > 0)
                {
                    foreach (RaycastResult rc in results)
                    {
                        Obj = rc.gameObject.GetComponent<T>();

                        if (Obj != null)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void HideLayouts()
        {
            // Visibility is sampled before and after, so listeners and the camera move fire only
            // when the menu goes from some open layout to none.
            bool before = IsAnyLayoutVisible();
            foreach (MenuLayout layout in childLayout)
            {
                // Layouts that are still animating are skipped, so one caught mid-transition can
                // stay visible and keep after true.
                if (layout.IsVisible && !layout.IsMoving)
                {
                    layout.Hide();
                }
            }
            bool after = IsAnyLayoutVisible();

            if (before != after)
            {
                if (LayoutsStatusChanged != null)
                    LayoutsStatusChanged(after);
                StatusChanged(after);
            }
        }

        public void HideGamesLayout()
        {
            MenuLayout layout = GetLayout(MenuLayout.LayoutType.GamesLayout);
            // Hide is called even if the games layout was already hidden; the before/after
            // comparison then keeps the event from firing.
            bool before = layout.IsVisible;
            layout.Hide();
            bool after = layout.IsVisible;

            if (before != after)
            {
                if (LayoutsStatusChanged != null)
                    LayoutsStatusChanged(after);
                StatusChanged(after);
            }
        }

        public void AddItemToLayout(GameObject obj, MenuLayout.LayoutType layoutType, bool wasDropped, float Offset, Transform background)
        {
            MenuLayout layout = GetLayout(layoutType);

            // obj must carry a MenuLockItem; locked items and items already in the layout are
            // skipped without notice.
            if (layout != null && layout.ItemExists(obj) == false && obj.GetComponent<MenuLockItem>().IsLocked == false)
            {
                RenderIntoLayout(obj, layout, wasDropped, Offset, background);
            }
        }

        /// <summary>
        /// Removes from layout.
        /// </summary>
        public void RemoveFromLayout(GameObject obj, MenuLayout.LayoutType layoutType)
        {
            MenuLayout layout = GetLayout(layoutType);

            if (layout != null)
            {
                layout.Remove(obj);
            }
        }

        public bool AddIfOverUI(GameObject obj, MenuLayout.LayoutType layoutType, float Offset)
        {
            MenuLayout layout = null;
            // Only a drop onto a layout of the requested type adds the item, which is added as a
            // dropped item with no background.
            if (Instance.IsOverGameObject<MenuLayout>(ref layout))
            {
                if (layout.layoutType == layoutType)
                {
                    AddItemToLayout(obj, layoutType, true, Offset, null);

                    return true;
                }
            }

            return false;
        }

        #region Convert to texture

        private void RenderIntoLayout(GameObject obj, MenuLayout Layout, bool wasDropped, float Offset, Transform background)
        {
            // The object is detached so its world transform can be set directly; its parent,
            // position, scale and both rotations are saved here and reapplied after the render.
            Transform his_dad = obj.transform.parent;
            obj.transform.parent = null;

            EmotionManager.Instance.HideEmotionUI();
            ScreenshotCamera.gameObject.SetActive(true);
            ScreenshotCamera.gameObject.layer = 4;

            Vector3 InitialScale = obj.transform.localScale;
            Vector3 EuAngles = obj.transform.eulerAngles;
            Vector3 local_eu = obj.transform.localEulerAngles;
            // Identity rotation and unit scale give every capture the same framing, whatever the
            // object's current pose.
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            countTexture++;
            // obj must carry a Rigidbody2D, which is switched to kinematic here.
            obj.GetComponent<Rigidbody2D>().isKinematic = true;

            // Each item gets a new 256×512 half-float texture, which is handed to the layout
            // through AddPrefab.
            RenderTexture renderTexture = new RenderTexture(256, 512, 0, RenderTextureFormat.ARGBHalf);
            renderTexture.name = "Screenshot_" + countTexture;


            initialPos = obj.transform.position;
            // The object and the optional background are placed at the same fixed capture point,
            // shifted vertically by Offset, before the single synchronous Render call.
            obj.transform.position = new Vector3(-100, -100 + Offset, 0);
            if (background != null)
            {
                background.gameObject.SetActive(true);
                background.position = new Vector3(-100, -100 + Offset, 0);
            }
            ScreenshotCamera.targetTexture = renderTexture;
            ScreenshotCamera.Render();

            if (background != null)
            {
                background.gameObject.SetActive(false);
                background = null;
            }

            ScreenshotCamera.gameObject.layer = 0;
            ScreenshotCamera.gameObject.SetActive(false);

            obj.transform.position = initialPos;
            obj.transform.localScale = InitialScale;
            obj.transform.eulerAngles = EuAngles;
            obj.transform.localEulerAngles = local_eu;
            obj.transform.parent = his_dad;
            // The object is deactivated once captured; wasDropped only selects which pair of flags
            // AddPrefab receives.
            obj.SetActive(false);
            ScreenshotCamera.targetTexture = null;
            if (!wasDropped)
            {
                Layout.AddPrefab(renderTexture, obj, true, false);
            }
            else
            {
                Layout.AddPrefab(renderTexture, obj, false, true);
            }


            if (OnAddToMenu != null)
                OnAddToMenu(obj);
        }

        #endregion

        /// <summary>
        /// Determines whether this instance is mouse over UI.
        /// </summary>
        /// <returns><c>true</c> if this instance is mouse over UI; otherwise, <c>false</c>.</returns>
        public bool IsMouseOverUI()
        {
            RectTransform uiRect = null;
            // Any raycast hit with a RectTransform counts, which means any UI element under the
            // pointer.
            if (Instance.IsOverGameObject<RectTransform>(ref uiRect))
            {
                return true;
            }

            return false;
        }

        public void HideMenu()
        {
            // Moves back only when the opening animation has finished; HideLayouts below can also
            // start a closing move when layouts were open.
            if (bonusHeight == menuHeight)
            {
                StartCoroutine(MoveCamera(false));
            }
            MenuIsActive = false;
            foreach (MenuButton button in menuButtons)
            {
                if (button.buttonType == MenuButton.ButtonType.Characters)
                {
                    // The Characters button's parent object is toggled as a whole, and only the
                    // first Characters button found is used.
                    button.transform.parent.gameObject.SetActive(false);
                    break;
                }
            }
            HideLayouts();
        }
        public void ShowMenu()
        {
            MenuIsActive = true;
            foreach (MenuButton button in menuButtons)
            {
                if (button.buttonType == MenuButton.ButtonType.Characters)
                {
                    button.transform.parent.gameObject.SetActive(true);
                    break;
                }
            }
        }

        #region MenuButtons

        private bool CanPressButton()
        {
            // Presses are ignored while the camera or any layout is animating, so before/after
            // visibility checks never see half-finished states.
            if (CameraMoving)
                return false;
            foreach (MenuLayout layout in childLayout)
            {
                if (layout.IsMoving)
                    return false;
            }
            return true;
        }

        public bool Restore()
        {
            // Returns true once after the home button is used; saved is reset, so a second call
            // returns false.
            if (saved != Scene.Type.MainMenu)
            {
                ScreenManager.Instance.GoToScene(saved);
                saved =   Scene.Type.MainMenu;
                return true;
            }

            return false;
        }

        IEnumerator WaitForLayoutClose()
        {
            // The open layout is captured before HideLayouts, so the wait targets the layout that
            // was actually open.
            MenuLayout layout = getActiveLayout();
            HideLayouts();
            if (layout != null)
            {
                yield return new WaitWhile(() =>
                {
                    return layout.IsMoving;
                });
            }
            // Read after the wait but before the switch, so saved holds the scene the player left.
            saved = ScreenManager.Instance.SelectedScene;
            ScreenManager.Instance.GoToScene(Scene.Type.MainMenu);
        }

        public void PressedHome()
        {
            if (!CanPressButton())
                return;

            MenuLayout layout = getActiveLayout();

            StartCoroutine(WaitForLayoutClose());
        }

        /// <summary>
        /// Returns the first layout of the given type, or null when none matches.
        /// </summary>
        public MenuLayout GetLayout(MenuLayout.LayoutType layoutType)
        {
            foreach (MenuLayout layout in childLayout)
            {
                if (layout.layoutType == layoutType)
                {
                    return layout;
                }
            }
            return null;
        }
        public void SetLayoutVisibility(MenuLayout.LayoutType layoutType, bool MakeVisible)
        {
            MenuLayout layout = GetLayout(layoutType);
            if (layout != null)
            {
                if (MakeVisible)
                {
                    if (!layout.IsVisible)
                        layout.Show();
                }
                else
                {
                    if (layout.IsVisible)
                        layout.Hide();
                }
            }
        }

        public bool IsAnyLayoutVisible()
        {
            foreach (MenuLayout layout in childLayout)
            {
                if (layout.IsVisible)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Toggles the target and hides all other layouts; to must name an existing layout. With
        /// Characters open, pressing Clothes shows Clothes and hides Characters; before and after
        /// are both true, so the camera stays put. Pressing Clothes again hides it, after becomes
        /// false, and the camera moves back.
        /// </summary>
        public void SwapToLayout(MenuLayout.LayoutType to)
        {


            if (!CanPressButton())
                return;

            bool before = IsAnyLayoutVisible();

            MenuLayout toLayout = GetLayout(to);
            SetLayoutVisibility(to, !toLayout.IsVisible);

            foreach (MenuLayout layout in childLayout)
            {
                if (layout.layoutType != to)
                {
                    if (layout.IsVisible)
                    {
                        layout.Hide();
                    }
                }
            }

            bool after = IsAnyLayoutVisible();

            if (before != after)
            {
                if (LayoutsStatusChanged != null)
                    LayoutsStatusChanged(after);
                StatusChanged(after);
            }
        }



        /// <summary>
        /// Alternative toggle: when a different layout is open it is only closed, so a second press
        /// is needed to open the target.
        /// </summary>
        public void SwapToLayout1(MenuLayout.LayoutType to)
        {
            if (!CanPressButton())
                return;

            bool before = IsAnyLayoutVisible();

            MenuLayout toLayout = GetLayout(to);
            MenuLayout fromLayout = getActiveLayout();

            if (toLayout == fromLayout)
            {
                toLayout.Hide();
            }
            else if (fromLayout == null)
            {
                toLayout.Show();
            }
            else
            {
                fromLayout.Hide();
            }

            bool after = IsAnyLayoutVisible();

            if (before != after)
            {
                if (LayoutsStatusChanged != null)
                    LayoutsStatusChanged(after);
                StatusChanged(after);
            }
        }

        /// <summary>
        /// Returns the first visible layout in child order, or null when none is open.
        /// </summary>
        public MenuLayout getActiveLayout()
        {
            foreach (MenuLayout layout in childLayout)
            {
                if (layout.IsVisible)
                {
                    return layout;
                }
            }

            return null;
        }

        public void PressedCharacters()
        {
            SwapToLayout(MenuLayout.LayoutType.CharactersLayout);
        }

        public void PressedClothes()
        {
            SwapToLayout(MenuLayout.LayoutType.ClothesLayout);
        }

        public void PressedGames()
        {
            SwapToLayout(MenuLayout.LayoutType.GamesLayout);
        }

        #endregion

        public void SetButtonsState(bool state)
        {
            // Looked up fresh on each call rather than read from menuButtons, so buttons created
            // after Awake are included.
            MenuButton[] buttons = GetComponentsInChildren<MenuButton>();

            foreach (MenuButton b in buttons)
            {
                b.disableClick = !state;
            }
        }
    }
}
