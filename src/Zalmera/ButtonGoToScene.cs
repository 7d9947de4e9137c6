/*
 * Scene-switch button that fires when its PickController reports a mouse release or after a
 * sustained hover. The switch is skipped while the menu is open.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{
    [RequireComponent(typeof(PickController))]
    public class ButtonGoToScene : MonoBehaviour {

        public UnityEvent OnButtonPress;

        public Scene.Type GoToScene;

        private PickController pc;

        private float OverTimer;
		private float CharacterOverDiference;


        private void Start()
        {
            GameManager.Instance.buttons.Add(this);
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            // Restore() is called first on every release. If it returns true, or the menu is
            // visible, no event fires and the scene stays.
            if(MenuCanvas.Instance.Restore() || MenuCanvas.Instance.IsVisible)
            {
                return;
            }
            if(OnButtonPress != null)
            {
                OnButtonPress.Invoke();
            }
            GoToNextScene();
        }

        public void GoToNextScene()
        {
            ScreenManager.Instance.GoToScene(GoToScene);
        }

        /// <summary>
        /// Each call adds frame time, and a gap of more than 0.5 s since the previous call restarts
        /// the count. Reaching 0.8 s, about 48 calls at 60 fps, resets the count and runs the
        /// press.
        /// </summary>
        public void Over()
        {
            if(Time.time - CharacterOverDiference > 0.5f)
            {
                OverTimer = 0;
            }
            CharacterOverDiference = Time.time;
            OverTimer += Time.deltaTime;
			if (OverTimer >= 0.8f)
			{
				OverTimer = 0;
                HandleMouseUp();
            }
        }
    }
}
