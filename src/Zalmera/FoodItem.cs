/*
 * Lets a draggable object be eaten in stages while it is held over a container tagged as a
 * character mouth. Drag and release events from the PickController on the same object drive it:
 * hovering over the mouth schedules ConsumeElement after a delay, and leaving the mouth or
 * releasing cancels that call. Each ConsumeElement call either shrinks the target or shows the
 * next sprite, then advances currentStage. Once the stages run out it raises the consumed events,
 * and a later release asks the PickController to destroy the object. An optional eat sound is
 * started and stopped along the way.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

namespace Zalmera
{
    public class FoodItem : MonoBehaviour
    {
        #region events & delegates
        /// <summary>
        /// Used to notify all subscribers when the food has been consumed.
        /// </summary>
        public Action<Container> OnFoodConsumedButNotDestroyed;

        /// <summary>
        /// Performs UnityEvent when consumed but not destroyed
        /// </summary>
        public UnityEvent onNotDestroyed;

        /// <summary>
        /// Used to notify all subscribers when the food has been consumed.
        /// </summary>
        public Action<Container> OnFoodConsumed; 
        #endregion

        /// <summary>
        /// Indicates the sprite that has to be altered
        /// </summary>
        public Transform targetSprite;

        /// <summary>
        /// SPrite Renderer that you don't want to be edited
        /// </summary>
        public SpriteRenderer DontEatThis;

        /// <summary>
        /// Should we shrink or change sprites
        /// </summary>
        public bool shrink;

        /// <summary>
        /// What sprites in order should we change/ use in the animation
        /// </summary>
        public Sprite[] spriteStages;

        /// <summary>
        /// Should the last sprite be visible or should we change object 
        /// </summary>
        public bool LeaveLast;

        /// <summary>
        /// Keeps a count of consumed stages
        /// </summary>
        public int currentStage { get; set; }

        /// <summary>
        /// Could have multiple stages; 2 default
        /// </summary>
        public int stageCount = 2;

		AudioController a_controler;
		public AudioClip eatSound;
		public bool playSound;
        private Container lastColider;
        /// <summary>
        /// Amount subtracted from both scale axes per bite in shrink mode.
        /// </summary>
        private float shrinkUnit;
        private PickController pc;
        /// <summary>
        /// Set only when the target is hidden after the last stage; checked on mouse-up.
        /// </summary>
        private bool canBeDestroyed;
		public bool oneBite;

        private void Start()
        {
            currentStage = 0;
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleOnMouseDragCollHit;
            pc.OnMouseDragNoCollHit += HandleOnMouseDragNoCollHit;
            pc.OnMouseUp += HandleOnMouseUp;

            // With sprites assigned, one stage per sprite; otherwise the inspector value is used,
            // which shrink mode relies on.
            if (spriteStages.Length > 0)
            {
                stageCount = spriteStages.Length;
            }

            // Two extra units keep the target from reaching zero: with stageCount 2 the unit is
            // 0.25, so a scale starting at 1 ends at 0.5.
            shrinkUnit = 1f / (stageCount + 2);

			if (playSound) {
				a_controler = SoundManager.Instance.Init (SoundManager.SoundType.Effect, 
														eatSound.name,
														1, true, null, false);
			}
            
        }

        private void HandleOnMouseDragCollHit(Container Hit)
        {
            // Unity reports a destroyed component as null, so events from the PickController are
            // ignored after this object is gone.
            if (this == null)
                return;

            if(!this.enabled)
                return;
            
            // Repeated hits on the same container do nothing, so a pending bite timer is not
            // restarted on every drag frame.
            if (lastColider != Hit)
            {
                lastColider = Hit;
                CancelInvoke("ConsumeElement");
                if (Hit.tagName == TagName.CharMouth)
                    Invoke("ConsumeElement", shrink ? 0.8f : 1f);
            }
        }
        private void HandleOnMouseDragNoCollHit()
        {
            if(this == null)
                return;

            if(!this.enabled)
                return;
            
            lastColider = null;
            CancelInvoke("ConsumeElement");
			// a_controler is only created when playSound is set, so that flag guards each use.
			if(playSound && a_controler.IsPlaying)
				a_controler.Stop();
        }

        private void HandleOnMouseUp()
        {
            if(this == null)
                return;

            if(!this.enabled)
                return;
            
            // Cancels any pending bite before deciding whether to destroy.
            HandleOnMouseDragNoCollHit();
            if (canBeDestroyed)
                pc.SelfDestroy();

			if(playSound && a_controler.IsPlaying)
				a_controler.Stop();
        }

        public void ConsumeElement()
        {
            // Calls past the final stage do nothing, so the completion branch below runs once.
            if (currentStage > stageCount)
                return;

            if (currentStage < stageCount)
            {
                Debug.Log(currentStage);
                
                if (shrink)
                {
                    targetSprite.transform.localScale = new Vector3(targetSprite.transform.localScale.x - shrinkUnit, targetSprite.transform.localScale.y - shrinkUnit, 0);

					if(playSound && !a_controler.IsPlaying)
						a_controler.Play();
                }
                else
                {
                    // In this mode stageCount equals the sprite count, keeping the index in range.
                    targetSprite.GetComponent<SpriteRenderer>().sprite = spriteStages[currentStage];
                    // On the last sprite with LeaveLast, the not-destroyed events fire and
                    // playSound is cleared so no later bite plays the sound.
                    if (currentStage == stageCount - 1 && LeaveLast)
                    {
                        if (OnFoodConsumedButNotDestroyed != null)
                        {
                            OnFoodConsumedButNotDestroyed(lastColider);
                        }

                        if (onNotDestroyed != null)
                        {
                            onNotDestroyed.Invoke();
                        }

						if(playSound && a_controler.IsPlaying){
							playSound = false;
							a_controler.Stop();
						}
                    }else{
						if(playSound && !a_controler.IsPlaying)
							a_controler.Play();
					}
                }
            }
            else if (DontEatThis != null)
            {
				if(playSound && a_controler.IsPlaying){
					playSound = false;
					a_controler.Stop();
				}

            	if (onNotDestroyed != null)
            	{
            	    onNotDestroyed.Invoke();
            	}
                if (OnFoodConsumedButNotDestroyed != null)
                {
                    OnFoodConsumedButNotDestroyed(lastColider);
                }
            }
            else
            {
                if (!LeaveLast)
                {
					if(playSound && a_controler.IsPlaying){
						playSound = false;
						a_controler.Stop();
					}
					// Hides the eaten target and lets the next mouse-up destroy the whole object.
					targetSprite.gameObject.SetActive(false);
                    canBeDestroyed = true;


					if(playSound && !a_controler.IsPlaying && oneBite){
						oneBite = false;
						a_controler.Play();
						// The one-bite sound is stopped after one clip length.
						Invoke("StopSnd", a_controler.SoundClip.length);
					}

                    if (OnFoodConsumed != null)
                    {
                        OnFoodConsumed(lastColider);
                    }
                }

            }

            currentStage++;
            // Clearing lastColider makes the next drag hit over the mouth count as new, which
            // schedules the next bite.
            lastColider = null;
        }

        private void StopSnd(){
			a_controler.Stop();
		}

    }
}
