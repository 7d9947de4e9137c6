/*
 * Runs the daily-reward window. On any non-main-menu scene load, SceneChanged works out the reward
 * index from GameManager and, if the day of month differs from the last claim, disables menu
 * buttons and starts BeginDay. BeginDay marks past days, highlights today's slot and grows the
 * window. The collect button calls GetDayReward, which blocks repeat presses and runs YGetDay.
 * YGetDay advances and saves the day counters, pays out that index's reward, hides the menu
 * layouts and shrinks the window. spriteBeforeToday carries the replaced slot sprite from one
 * SelectCurrentDay call to the next.
 */
using Zalmera;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class DayReward : MonoBehaviour
    {
        /// <summary>
        /// Reward slot index, 0 to 6. SceneChanged clamps GameManager's day to 6, or sets 7 once
        /// the unlock character is already unlocked, which keeps the window closed.
        /// </summary>
        public int currentDay;
        public MenuLayout[] menuLayouts;
        public Sprite Day;
        public Sprite Today;
        public GameObject[] coverToHide;
        public GameObject[] prizeToShow;
        public GameObject[] Checked;
        public BubbleManager bubbles;
        public Image[] DayImages;
        public Image[] ThisDayImages;
        public GameObject particle;
        public GameObject Star;
        public GameObject Heart;
        public CharController chUnlock;

        public Button collectBtn;

        /// <summary>
        /// The sprite ThisDayImages[currentDay] held before it was swapped for Today; the next
        /// SelectCurrentDay restores it on the previous slot.
        /// </summary>
        private Sprite spriteBeforeToday;

        /// <summary>
        /// Set on the first press and cleared only at the very end of YGetDay, so presses during
        /// the payout just reset the button animation.
        /// </summary>
        private bool wasClicked;

        private void Start()
        {
            EventsManager.Instance.OnLoadScene += SceneChanged;
            // The window starts collapsed; BeginDay grows it to one and YGetDay shrinks it back to
            // zero.
            transform.localScale = Vector3.zero;
        }


        IEnumerator BeginDay()
        {
            print("#### begin day");
            collectBtn.interactable = true;
            SelectCurrentDay();
            yield return new WaitForSeconds(1f);
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus pop up window", 1f, false, false, true, 0f, null, false);
            float i = 0;

            // Lerping from the current scale with a growing t eases out, and t reaches 1 after
            // about one second of frames, so the last frame lands exactly on Vector3.one.
            while( i < 1)
            {
                i += Time.deltaTime;
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.one, i);
                yield return null;
            }
            i = 0f;

            // The burst sits slightly behind today's slot on z and is destroyed after 3 seconds.
            GameObject ob = Instantiate(particle, DayImages[currentDay].transform.position + new Vector3(0, 0, 0.1f), Quaternion.identity);
            ob.GetComponent<ParticleSystem>().Play();
            Destroy(ob, 3f);
            // Moving the slot last among its siblings draws the enlarged, spinning slot above the
            // other days.
            DayImages[currentDay].transform.SetAsLastSibling();

            while( i < 1)
            {
                i += Time.deltaTime;
                // The clamp makes the spin end at exactly 360 degrees, so the slot finishes
                // upright.
                if(i > 1) { i = 1; }
                DayImages[currentDay].transform.localScale = Vector3.Lerp(DayImages[currentDay].transform.localScale, Vector3.one * 2, i);
                DayImages[currentDay].transform.localRotation = Quaternion.Euler(0, 0, i * 360f);
                yield return null;
            }
            i = 0;

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus - select gift", 1f, false, false, true, 0f, null, false);

            yield return new WaitForSeconds(1.4f);

            while(i < 1)
            {
                i += Time.deltaTime;
                DayImages[currentDay].transform.localScale = Vector3.Lerp(DayImages[currentDay].transform.localScale, Vector3.one, i);
                yield return null;
            }
        }

        private void SelectCurrentDay()
        {
            // Only indices below 6 have cover, prize and check objects. Example: with currentDay
            // 3, days 0 to 3 are uncovered and show their prize, and days 0 to 2 are checked.
            for (int ct = 0; ct <= currentDay; ct++)
            {
                if (ct < 6)
                {
                    coverToHide[ct].SetActive(false);
                    prizeToShow[ct].SetActive(true);

                    if (ct < currentDay)
                    {
                        Checked[ct].SetActive(true);
                    }
                }
            }
            // Day 6 keeps its own sprite in DayImages.
            if (currentDay != 6)
            {
                DayImages[currentDay].sprite = Day;
            }
            // This puts the previous slot back to its original look before today's slot is
            // highlighted.
            if (spriteBeforeToday != null && currentDay > 0)
            {
                ThisDayImages[currentDay - 1].sprite = spriteBeforeToday;
            }
            spriteBeforeToday = ThisDayImages[currentDay].sprite;
            ThisDayImages[currentDay].sprite = Today;
        }

        /// <summary>
        /// Spawns a heart at today's slot and moves it from pos to the gift bar's button while
        /// shrinking it to zero over about one second. It then adds one heart, saves and refreshes
        /// the menu totals.
        /// </summary>
        IEnumerator HeartToBar(Vector3 pos)
        {
            yield return null;
        
            GameObject ob = Instantiate(Heart, DayImages[currentDay].transform.position, Quaternion.identity);
            ob.SetActive(true);
            Giftbar.Instance.Show();
            float i = 0f;
            ob.GetComponent<PickController>().SetSortingOrderTo(1011, "S_PICK");
            Button btn = Giftbar.Instance.GetComponentInChildren<Button>();

            while (i < 1)
            {
                i += Time.deltaTime;
                ob.transform.position = Vector3.Lerp(pos, btn.transform.position, i);
                ob.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
                yield return null;
            }
            GameManager.Instance.HeartsCollected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();

            Destroy(ob.gameObject);
        }

        IEnumerator YGetDay()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus - collect button", 1f, false, false, true, 0f, null, false);

            // The day counters are saved before any payout. Hearts are added and saved one at a
            // time later, in HeartToBar.
            GameManager.Instance.CurrentDay++;
            // Only the day of the month is stored, and that is what SceneChanged compares against.
            GameManager.Instance.LastDay = DateTime.Now.Day;
            GameManager.Instance.LastRecivied = currentDay + 1;
            SaveManager.Instance.SaveGame();
            // Rewards by index: 0, 2 and 4 give 5, 7 and 7 hearts; 1, 3 and 5 give one bubble gift
            // from that slot; 6 unlocks the character after half a second.
            switch (currentDay)
            {
                case 0:
                    // Hearts start 0.2 s apart and each HeartToBar runs on its own, so several are
                    // in flight at once.
                    for (int ct = 0; ct < 5; ct++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[0].transform.position));
                    }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts", 1f, false, false, true, 0f, null, false);
                    yield return new WaitForSeconds(1f);
                    break;
                case 1:
                    bubbles.GetOneGift(DayImages[1].transform);
                    break;
                case 2:
                    for (int ct = 0; ct < 7; ct++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[2].transform.position));
                    }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts", 1f, false, false, true, 0f, null, false);
                    yield return new WaitForSeconds(1f);
                    break;
                case 3:
                    bubbles.GetOneGift(DayImages[3].transform);
                    break;
                case 4:
                    for (int ct = 0; ct < 7; ct++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[4].transform.position));
                    }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts", 1f, false, false, true, 0f, null, false);
                    yield return new WaitForSeconds(1f);
                    break;
                case 5:
                    bubbles.GetOneGift(DayImages[5].transform);
                    break;
                case 6:
                    Invoke("UnlockCharacter", 0.5f);
                    break;
            }
            foreach (MenuLayout ml in menuLayouts)
            {
                ml.Hide();
            }
            float i = 0;

            // This is the same ease-out as BeginDay, in reverse, toward zero scale.
            while (i < 1)
            {
                i += Time.deltaTime;
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.zero, i);
                yield return null;
            }
            yield return new WaitForSeconds(0.5f);
            // The click guard is released only after the shrink plus half a second.
            wasClicked = false;

        }

        public void GetDayReward() //Collect Daily Gift
        {
            print("#### INTERACTABLE COLLECTABLE BUTTON: " + collectBtn.interactable);

            if (wasClicked == false)
            {
                wasClicked = true;
                collectBtn.GetComponent<Animator>().Play("Pressed");
                // The button animation returns to Normal after 0.75 s, whatever the payout
                // coroutine is doing.
                Invoke("ResetCollectButton", 0.75f);
                StartCoroutine(YGetDay());
                // This undoes the SetButtonsState(false) that SceneChanged made before opening the
                // window.
                MenuCanvas.Instance.SetButtonsState(true);
            }
            else
            {
                collectBtn.GetComponent<Animator>().Play("Normal");
            }
        }

        public void ResetCollectButton()
        {
            collectBtn.GetComponent<Animator>().Play("Normal");
        }

        /// <summary>
        /// Places the particles, the character and its visibility object at the same fixed world
        /// point, then unlocks the character and resets its sorting and visibility.
        /// </summary>
        void UnlockCharacter()
        {
            GameObject ob = Instantiate(bubbles.Particles);
            ob.transform.position = new Vector3(983f, 3f, 0f);
            chUnlock.transform.position = new Vector3(983f, 3f, 0f);
            chUnlock.visibilityObject.transform.position = new Vector3(983f, 3f, 0f);
            chUnlock.GetComponent<MenuLockItem>().SetLockState(false);
            chUnlock.GetComponent<PickController>().SetSpritesSortingOrders(false);
            chUnlock.ResetVis();
        }

        /// <summary>
        /// Example: a CurrentDay of 9 clamps to 6. If the unlock character is already unlocked,
        /// currentDay becomes 7 and the window stays at zero scale.
        /// </summary>
        void SceneChanged(Scene.Type type)
        {
            if (type != Scene.Type.MainMenu)
            {
                currentDay = GameManager.Instance.CurrentDay;
                if (currentDay > 6)
                {
                    currentDay = 6;
                }
                if (!chUnlock.GetComponent<MenuLockItem>().IsLocked)
                {
                    currentDay = 7;
                }

                // Example: if CurrentDay was 2, claiming saves CurrentDay 3 and LastRecivied 3. On
                // a later day of month, currentDay is 3 and LastRecivied + 1 is 4, so the window
                // opens for index 3.
                if (DateTime.Now.Day != GameManager.Instance.LastDay && GameManager.Instance.LastRecivied + 1 != currentDay)
                {
                    if (currentDay > 6)
                    {
                        gameObject.transform.localScale = Vector3.zero;
                        return;
                    }

                    MenuCanvas.Instance.SetButtonsState(false);
                    StartCoroutine(BeginDay());
                }
            }
        }
    }
}
