/*
 * Handles a menu button's pointer input. It tracks hover and press state in public flags, and on
 * click it plays a sound and forwards the press to MenuCanvas or GameManager according to
 * buttonType. Reset and GoHome buttons also listen for scene loads and show or hide themselves, so
 * only Reset appears on the main menu and only GoHome appears elsewhere.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zalmera
{
    [RequireComponent(typeof(RectTransform))]
    public class MenuButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {

        /// <summary>
        /// Selects what OnPointerClick does; Default has no action beyond the click sound.
        /// </summary>
        public enum ButtonType : byte
        {
            Default = 0,
            GoHome = 1,
            Characters = 2,
            Clothes = 3,
            Reset = 4,
            Games = 5
        }

        public bool PointerOverMenu = false;
        public bool PointerPressedMenu = false;
        public ButtonType buttonType;
        /// <summary>
        /// Set by MenuCanvas.SetButtonsState; while it is true, clicks are ignored entirely,
        /// including the sound.
        /// </summary>
        public bool disableClick = false;

        /// <summary>
        /// Only Reset and GoHome buttons subscribe, and EventsManager.Instance must already exist
        /// when this Awake runs.
        /// </summary>
        private void Awake()
        {
            if (buttonType == ButtonType.Reset || buttonType == ButtonType.GoHome)
            {
                EventsManager.Instance.OnLoadScene += SceneChanged;
            }
        }
        private void SceneChanged(Scene.Type typ)
        {
            // Returns early when the event arrives after this object has been destroyed, since
            // Unity's overloaded null comparison then reports true.
            if (gameObject == null)
                return;

            if (typ == Scene.Type.MainMenu)
            {
                if (buttonType == ButtonType.Reset)
                {
                    gameObject.SetActive(true);
                }
                if (buttonType == ButtonType.GoHome)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                if (buttonType == ButtonType.Reset)
                {
                    gameObject.SetActive(false);
                }
                if (buttonType == ButtonType.GoHome)
                {
                    gameObject.SetActive(true);
                }
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            PointerOverMenu = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PointerOverMenu = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            PointerPressedMenu = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            PointerPressedMenu = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Either the global input lock or this button's own flag suppresses the whole click.
            if (InputManager.Instance.Disable || disableClick)
                return;

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");

            switch (buttonType)
            {
                case ButtonType.Characters:
                    MenuCanvas.Instance.PressedCharacters();
                    break;
                case ButtonType.Clothes:
                    MenuCanvas.Instance.PressedClothes();
                    break;
                case ButtonType.GoHome:
                    MenuCanvas.Instance.PressedHome();
                    break;
                case ButtonType.Reset:
                    // The Reset button hides itself at once; SceneChanged shows it again the next
                    // time the main menu loads.
                    gameObject.SetActive(false);
                    GameManager.Instance.Reset();
                    break;
                case ButtonType.Games:
                    MenuCanvas.Instance.PressedGames();
                    break;
                default:
                    break;
            }


        }
    }
}
