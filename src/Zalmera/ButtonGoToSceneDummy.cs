/*
 * Release-to-switch button without GameManager registration, whose scene change runs half a second
 * after OnButtonPress is invoked.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{
    [RequireComponent(typeof(PickController))]
    public class ButtonGoToSceneDummy : MonoBehaviour {

        public UnityEvent OnButtonPress;

        public Scene.Type GoToScene;

        private PickController pc;

        private float OverTimer;
		private float CharacterOverDiference;


        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            if(MenuCanvas.Instance.Restore() || MenuCanvas.Instance.IsVisible)
            {
                return;
            }
            if(OnButtonPress != null)
            {
                OnButtonPress.Invoke();
            }
            // Invoke finds the method by its name string, so renaming GoToNextScene stops the
            // delayed switch.
            Invoke("GoToNextScene", 0.5f);
        }

        public void GoToNextScene()
        {
            ScreenManager.Instance.GoToScene(GoToScene);
        }
    }
}
