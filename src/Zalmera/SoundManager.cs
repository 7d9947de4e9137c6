/*
 * Plays named audio clips through pooled AudioController objects, keeping separate pools for
 * music, voices and effects. Init and Play look up the clip by name in the array for the requested
 * SoundType. They take an idle, reusable controller from the matching pool or create a new
 * GameObject with one, then parent, name and configure it. Play also starts it unless fading is
 * requested; Init leaves it unplayed and not reusable. Replace swaps the clip on an existing
 * controller. The Mute flag is copied into new controllers and pushed to every pooled one through
 * StopAll or PlayAll.
 */
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Initializes and plays music, voice and effect <c>MonoBehavior(s)</c> and sets them into an object pull.
    /// Also interact voice clips with drag and drop interactions.
    /// <para>
    /// Component of the Managers Object in the game.
    /// </para>
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        #region variables
        public static SoundManager Instance;
        public AudioClip[] audioVoices;
        public AudioClip[] audioEffs;
        public AudioClip[] audioMusic;

        /// <summary>
        /// Last controller handed out by Init or Play; every call overwrites it.
        /// </summary>
        AudioController target;

        /// <summary>
        /// Backgrounds sound list pool.
        /// </summary>
        System.Collections.Generic.List<AudioController> backgrounds = new System.Collections.Generic.List<AudioController>();

        /// <summary>
        /// Dialogue sound list pool.
        /// </summary>
        System.Collections.Generic.List<AudioController> voices = new System.Collections.Generic.List<AudioController>();

        /// <summary>
        /// Effects sound list pool.
        /// </summary>
        System.Collections.Generic.List<AudioController> effects = new System.Collections.Generic.List<AudioController>();

        bool _isMute;

        /// <summary>
        /// Setting Mute sets the Mute flag on every pooled controller through StopAll or PlayAll.
        /// The controllers are not stopped or restarted here.
        /// </summary>
        public bool Mute
        {
            get
            { return _isMute; }
            set
            {
                _isMute = value;
                if (value)
                    StopAll();
                else
                    PlayAll();
            }
        }


        #endregion


        #region default funcs
        void Awake()
        {
            Instance = this;
        }
        #endregion

        #region Music controls


        /// <summary>
        /// Get the sound obj from the list.
        /// </summary>
        /// <param name="list"></param>
        /// <returns>Audiocontroller obj.</returns>
        AudioController GetSoundObj(System.Collections.Generic.List<AudioController> list)
        {
            foreach (var item in list)
            {
                //Get an inactive audio from the list and move it 
                if (!item.IsPlaying && item.Reuse)
                {
                    // Loop is cleared because the reused controller may have looped for its
                    // previous caller; Init and Play set it again afterwards.
                    item.Loop = false;
                    return item;
                }
            }
            // With no idle reusable entry, the pool grows by one new GameObject, which stays in
            // the list for later calls.
            GameObject sound = new GameObject();
            list.Add(sound.AddComponent<AudioController>());
            return sound.GetComponent<AudioController>();
        }

        /// <summary>
        /// Init the sound and parent to something.
        /// </summary>
        /// <param name="clipType"></param>
        /// <param name="clipName"></param>
        /// <param name="volume"></param>
        /// <param name="loop"></param>
        /// <param name="parentObj"></param>
        /// <param name="makeIt3D"></param>
        /// <returns></returns>
        public AudioController Init(SoundType clipType, string clipName, float volume = 1, bool loop = false, Transform parentObj = null, bool makeIt3D = false)
        {
            // An empty name or a single space returns null before any controller is taken from a
            // pool.
            if (clipName == string.Empty || clipName == " ")
            {
                print("No sound name!");
                return null;
            }

            if (parentObj == null)
                parentObj = transform;

            AudioClip targetClip = new AudioClip();

            switch (clipType)
            {
                case SoundType.Voice:
                    // The loop does not stop at a match, so when several clips share the name, the
                    // last one in the array is used.
                    foreach (AudioClip clip in audioVoices)
                        if (clip.name == clipName)
                            targetClip = clip;

                    target = GetSoundObj(voices);
                    // The v_, bg_ and eff_ prefixes rename the pooled GameObject, so a reused
                    // controller shows its latest clip name.
                    target.name = "v_" + clipName;
                    break;
                case SoundType.Music:
                    foreach (AudioClip clip in audioMusic)
                        if (clip.name == clipName)
                            targetClip = clip;

                    target = GetSoundObj(backgrounds);
                    target.name = "bg_" + clipName;
                    break;
                case SoundType.Effect:
                    foreach (AudioClip clip in audioEffs)
                        if (clip.name == clipName)
                            targetClip = clip;

                    target = GetSoundObj(effects);
                    target.name = "eff_" + clipName;
                    break;
            }

            target.transform.SetParent(parentObj);
            target.transform.localPosition = Vector3.zero;
            // Copying the current flag keeps sounds created while muted silent.
            target.Mute = _isMute;
            target.Volume = volume;
            target.SoundClip = targetClip;
            target.Loop = loop;
            // With Reuse false, GetSoundObj never hands this controller to another caller. This
            // suits ScreenManager's per-scene music controllers, which are played and stopped many
            // times.
            target.Reuse = false;
            target.MakeIt3D = makeIt3D;
            return target;
        }

        /// <summary>
        /// Plays sound
        /// </summary>
        /// <param name="clipType"></param>
        /// <param name="clipName"></param>
        /// <param name="volume"></param>
        /// <param name="fade"></param>
        /// <param name="loop"></param>
        /// <param name="reuse"></param>
        /// <param name="delay"></param>
        /// <param name="parentObj"></param>
        /// <param name="makeIt3D"></param>
        /// <returns></returns>
        public AudioController Play(SoundType clipType, string clipName, float volume = 1, bool fade = false, bool loop = false, bool reuse = true, float delay = 0, Transform parentObj = null, bool makeIt3D = false)
        {
            // Same empty-name check as Init, returning null without touching any pool.
            if (clipName == string.Empty || clipName == " ")
            {
                print("No sound name!");
                return null;
            }

            if (parentObj == null)
                parentObj = transform;

            AudioClip targetClip = new AudioClip();

            // Same lookup and pool choice as Init; only the default branch's message is added.
            switch (clipType)
            {
                case SoundType.Voice:
                    foreach (AudioClip clip in audioVoices)
                        if (clip.name == clipName)
                            targetClip = clip;

                    target = GetSoundObj(voices);
                    target.name = "v_" + clipName;
                    break;
                case SoundType.Music:
                    foreach (AudioClip clip in audioMusic)
                        if (clip.name == clipName)
                            targetClip = clip;

                    target = GetSoundObj(backgrounds);
                    target.name = "bg_" + clipName;
                    break;
                case SoundType.Effect:
                    foreach (AudioClip clip in audioEffs)
                        if (clip.name == clipName)
                            targetClip = clip;

                    target = GetSoundObj(effects);
                    target.name = "eff_" + clipName;
                    break;
                default:
                    print("No sound with that name");
                    break;
            }

            target.transform.SetParent(parentObj);
            target.transform.localPosition = Vector3.zero;
            target.SoundClip = targetClip;
            target.Loop = loop;
            // With the default reuse of true, this controller becomes a candidate for GetSoundObj
            // whenever it reports not playing.
            target.Reuse = reuse;
            target.Mute = _isMute;
            target.Delay = delay;
            target.MakeIt3D = makeIt3D;


            // Without fade, the given volume is applied and playback starts now. With fade, the
            // volume is set to 0 and Play is not called here, so starting and raising it is left
            // to the caller.
            if (!fade)
            {
                target.Volume = volume;
                target.Play();
            }
            else
                target.Volume = 0f;

            return target;
        }


        /// <summary>
        /// Replace the clip with a new one.
        /// </summary>
        /// <param name="ac"></param>
        /// <param name="clipType"></param>
        /// <param name="clipName"></param>
        public void Replace(AudioController ac, SoundType clipType, string clipName)
        {
            if (clipName == string.Empty || clipName == " ")
            {
                print("No sound name!");
                return;
            }

            switch (clipType)
            {
                case SoundType.Voice:
                    foreach (AudioClip clip in audioVoices)
                        if (clip.name == clipName)
                            ac.SoundClip = clip;
                    break;
                case SoundType.Music:
                    foreach (AudioClip clip in audioMusic)
                        if (clip.name == clipName)
                            ac.SoundClip = clip;
                    break;
                case SoundType.Effect:
                    foreach (AudioClip clip in audioEffs)
                        if (clip.name == clipName)
                            ac.SoundClip = clip;
                    break;
                default:
                    print("No sound with that name");
                    break;
            }
        }

        /// <summary>
        /// Stops all music, voice and sound effects.
        /// </summary>
        public void StopAll()
        {
            foreach (AudioController ac in backgrounds)
            {
                ac.Mute = true;
            }

            foreach (AudioController ac in voices)
            {
                ac.Mute = true;
            }

            foreach (AudioController ac in effects)
            {
                ac.Mute = true;
            }

        }

        /// <summary>
        /// Plays all music, voice and sound effects.
        /// </summary>
        public void PlayAll()
        {
            foreach (AudioController ac in backgrounds)
            {
                ac.Mute = false;
            }

            foreach (AudioController ac in voices)
            {
                ac.Mute = false;
            }

            foreach (AudioController ac in effects)
            {
                ac.Mute = false;
            }
        }
        #endregion

        /// <summary>
        /// Selects both the array searched and the pool used: Music uses audioMusic and
        /// backgrounds, Effect uses audioEffs and effects, and Voice uses audioVoices and voices.
        /// </summary>
        public enum SoundType
        {
            Music,
            Effect,
            Voice
        }
    }
}
