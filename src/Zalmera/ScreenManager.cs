/*
 * Moves a 2D view between designer-configured scenes. Each Scene has left and right bounds, a
 * Navigator transform that remembers the view position, and optional music. Start creates a music
 * controller for each scene with a clip and opens SelectedScene. GoToScene stops the previous
 * scene's music, notifies EventsManager and analytics, picks the matching Scene, starts its music,
 * moves this object to the scene's Navigator and raises OnScreenLoaded. ScreenScroll shifts the
 * object horizontally within the current bounds and writes the result into the Navigator, so
 * returning to a scene resumes where it was left.
 */
using UnityEngine;
using System;

namespace Zalmera
{
    [Serializable]
    public class Scene
    {
        public enum Type : byte
        {
            MainMenu,
            Grandsuit,
            Hallway,
            Swimming,
            KidArea,
            Lobby,
            StandardRoom,
            Entrance,
            StandardRoom2
        }

        /// <summary>
        /// GoToScene and ScreenScroll use the first entry in Scenes whose value matches the
        /// requested type.
        /// </summary>
        public Type currentScene;

        public Transform Right;
        public Transform Left;
        /// <summary>
        /// Holds the remembered view position. Its tag doubles as a flag: Untagged means the
        /// position has not been set yet, and GoToScene retags it Navigator once it places it.
        /// </summary>
        public Transform Navigator;
        public AudioClip sceneClip;
        /// <summary>
        /// Filled by ScreenManager.Start through SoundManager.Init, and only for scenes with a
        /// sceneClip.
        /// </summary>
        [HideInInspector]
        public AudioController controller;
        public float volume = 1f;
        public bool Loop = true;
        /// <summary>
        /// When false, ScreenScroll leaves the view fixed in this scene.
        /// </summary>
        public bool Scroll = true;
    }

    /// <summary>
    /// Set the current player view and the screen the user sees.
    /// <para>
    /// Component of the Managers Object in the game.
    /// </para>
    /// </summary>
    public class ScreenManager : MonoBehaviour
    {
        public Action<Scene.Type> OnScreenLoaded;

        public static ScreenManager Instance;

        public Scene.Type SelectedScene;

        public Scene[] Scenes;
        Scene exScene;
        Scene cScene;

        /// <summary>
        /// Set by ChangeInMenu half a second after each GoToScene, so it lags behind the scene
        /// change.
        /// </summary>
        public bool inMenu = true;
        public Scene.Type PreviousScene { get; set; }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            foreach (var s in Scenes)
            {
                if (s.sceneClip != null)
                    s.controller = SoundManager.Instance.Init(SoundManager.SoundType.Music, s.sceneClip.name, s.volume, s.Loop);
            }

            GoToScene(SelectedScene);     
        }

        #region expirements

        void MoveOnScreen(GameObject screenGUI, bool show)
        {
            // Showing puts both offsets at 0. Hiding raises the top and bottom edges by 2000
            // units, moving the element out of view without changing its size.
            int yVal = (show) ? 0 : 2000;
            screenGUI.GetComponent<RectTransform>().offsetMax = new Vector2(0, yVal);
            screenGUI.GetComponent<RectTransform>().offsetMin = new Vector2(0, yVal);
        }

        /// <summary>
        /// Moves only while the view's left edge is right of minX and its right edge is left of
        /// maxX. The clamp keeps the centre half a width plus error inside each bound. Example:
        /// minX 0, maxX 20 and width 10 clamp x to 5.01 through 14.99.
        /// </summary>
        void MoveCamera(float minX, float maxX, Vector2 scrollDelta)
        {
            float error = .01f;

            var halfWidth = Camera2D.Instance.Width / 2; 

            if (Camera2D.Instance.MiddleLeft.x > minX)
            {
                if (Camera2D.Instance.MiddleRight.x < maxX)
                {
                    transform.position = new Vector3(Mathf.Clamp(transform.position.x - scrollDelta.x, minX + halfWidth + error, maxX - halfWidth - error), transform.position.y, transform.position.z);
                    // Storing the new position in the Navigator lets GoToScene restore it when the
                    // scene is opened again.
                    cScene.Navigator.position = this.transform.position;
                }
            }
        }

        #endregion

        public void GoToScene(Scene.Type nextSceneType)
        {
            float middleHouse = 0f;

            // Records the scene that was selected before this call.
            PreviousScene = SelectedScene;

            exScene = cScene;

            if(exScene != null && exScene.controller != null)
            exScene.controller.Stop();

            EventsManager.Instance.TriggerLoadScene(nextSceneType);


            if (FBManager.Instance != null)
            FBManager.Instance.Analytics.LogNewEvent(nextSceneType.ToString(), null);

            foreach (Scene scene in Scenes)
            {
                if (nextSceneType == scene.currentScene)
                {
                    cScene = scene;
                    cScene.Navigator = scene.Navigator;

                    // The Lobby opens near its right edge, with the centre 0.1 plus half a view
                    // width inside Right. Other scenes open midway between Left and Right.
                    if (scene.currentScene == Scene.Type.Lobby)
                        middleHouse = GetMaxPosition(false, scene.currentScene);
                    else
                        middleHouse = Mathf.Lerp(scene.Left.position.x, scene.Right.position.x, .5f);
                    break;
                }
            }

            if (cScene.controller != null)
            {
                cScene.controller.Play();
            }

            // Only the first visit sets the start position; later visits reuse whatever position
            // scrolling left in the Navigator.
            if (cScene.Navigator.tag == "Untagged")
            {
                cScene.Navigator.tag = "Navigator";
                cScene.Navigator.position = new Vector3(middleHouse, transform.position.y, transform.position.z);
            }

            this.transform.position = cScene.Navigator.position;
            // The height is always set to 7.68, whatever the Navigator's own y is.
            this.transform.position = new Vector3(transform.position.x, 7.68f, transform.position.z);

            SelectedScene = nextSceneType;

            if (OnScreenLoaded != null)
                OnScreenLoaded.Invoke(SelectedScene);

            // Delays the inMenu update by half a second through Unity's Invoke.
            Invoke("ChangeInMenu", .5f);
        }

        void ChangeInMenu()
        {
            if (SelectedScene == Scene.Type.MainMenu)
                inMenu = true;
            else
                inMenu = false;
        }

        public void ScreenScroll(Vector3 scrollDelta)
        {
            foreach (Scene scene in Scenes)
            {
                if (SelectedScene == scene.currentScene)
                {
                    if(scene != null)
                    if (scene.Scroll)
                        MoveCamera(scene.Left.position.x, scene.Right.position.x, scrollDelta);
                    break;
                }
            }
        }

        /// <summary>
        /// Uses the last matching scene, and both bounds stay 0 if none match. Example: Right at 30
        /// and a view width of 10 give 30 - 0.1 - 5 = 24.9.
        /// </summary>
        float GetMaxPosition(bool left, Scene.Type scene)
        {
            float leftX = 0;
            float rightX = 0;

            foreach (Scene s in Instance.Scenes)
            {
                if (scene == s.currentScene)
                {
                    leftX = s.Left.transform.position.x;
                    rightX = s.Right.transform.position.x;
                }
            }

            if (left)
                return leftX + .1f + Camera2D.Instance.Width / 2;
            else
                return rightX - .1f - Camera2D.Instance.Width / 2;
        }
    }
}
