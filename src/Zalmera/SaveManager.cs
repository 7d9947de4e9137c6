/*
 * Persists a fixed set of GameManager values as one JSON string under a single PlayerPrefs entry,
 * and restores them at startup. Awake publishes Instance. Start then either writes a first save
 * when no entry exists or loads the existing one, so GameManager.Instance must already exist by
 * then. SaveGame fills a fresh Save's typed dictionaries through Set and serializes it with Utils.
 * LoadGame deserializes it and reads each value back through typed getters that fall back to a
 * default when a key is missing.
 */
using UnityEngine;
using System;

namespace Zalmera
{
    /// <summary>
    /// Saves and loads game state data.
    /// <para>
    /// Component of the Managers Object in the game.
    /// </para>
    /// </summary>
    public class SaveManager : MonoBehaviour
    {
        public static SaveManager Instance;

        private Save LocalSaveSlot;

        /// <summary>
        /// PlayerPrefs key holding the whole serialized Save; every SaveGame overwrites it and
        /// DeleteSave removes it.
        /// </summary>
        string KEY_SAVE = "SAVE";

        /// <summary>
        /// Each member's ToString() name is the dictionary key. Renaming a member therefore leaves
        /// values stored under the old name unread, and those load as the getter's default.
        /// </summary>
        public enum SaveKeys
        {
            KEY_HEARTS,
            KEY_UNLOCKED_ITEMS,
            KEY_STARS,
            KEY_IAP,
            KEY_DAY,
            KEY_LASTDAY,
            KEY_LASTRECV
        }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            // On a first run, saving the current GameManager values creates the entry, so later
            // starts take the load branch.
            if (!PlayerPrefs.HasKey(KEY_SAVE))
            {
                SaveGame();
            }
            else
            {
                LoadGame();
            }
        }

        #region Movers
        public void SaveGame()
        {
            // A new Save on every call means nothing from an earlier slot carries over; only the
            // seven keys below are written.
            LocalSaveSlot = new Save();

            Set(LocalSaveSlot, SaveKeys.KEY_HEARTS, GameManager.Instance.HeartsCollected);
            // The unlocked item IDs are stored as a single string, and LoadGame turns it back into
            // a list with Utils.ConvertStringToIntList.
            Set(LocalSaveSlot, SaveKeys.KEY_UNLOCKED_ITEMS, Utils.ConvertIntListToString(GameManager.Instance.UnlockedItemsID));
            Set(LocalSaveSlot, SaveKeys.KEY_STARS, GameManager.Instance.StarsColected);
            Set(LocalSaveSlot, SaveKeys.KEY_IAP, GameManager.Instance.IAPCollected);
            Set(LocalSaveSlot, SaveKeys.KEY_DAY, GameManager.Instance.CurrentDay);
            Set(LocalSaveSlot, SaveKeys.KEY_LASTDAY, GameManager.Instance.LastDay);
            Set(LocalSaveSlot, SaveKeys.KEY_LASTRECV, GameManager.Instance.LastRecivied);

            var json = Utils.Serialize(LocalSaveSlot);
            PlayerPrefs.SetString(KEY_SAVE, json);
        }


        public void LoadGame()
        {
            var s = Utils.Deserialize<Save>(PlayerPrefs.GetString(KEY_SAVE));


            // Each int falls back to 0 when the stored JSON has no entry for its key.
            GameManager.Instance.HeartsCollected = GetInt(s, SaveKeys.KEY_HEARTS, 0);
            GameManager.Instance.StarsColected = GetInt(s, SaveKeys.KEY_STARS, 0);
            GameManager.Instance.IAPCollected = GetInt(s, SaveKeys.KEY_IAP, 0);
            GameManager.Instance.CurrentDay = GetInt(s, SaveKeys.KEY_DAY, 0);
            GameManager.Instance.LastDay = GetInt(s, SaveKeys.KEY_LASTDAY, 0);
            GameManager.Instance.LastRecivied = GetInt(s, SaveKeys.KEY_LASTRECV, 0);

            // A missing item list is converted from an empty string.
            GameManager.Instance.UnlockedItemsID = Utils.ConvertStringToIntList(GetString(s, SaveKeys.KEY_UNLOCKED_ITEMS, string.Empty));
        }

        public void DeleteSave()
        {
            PlayerPrefs.DeleteKey(KEY_SAVE);
        }
        #endregion

        #region Setters

        /// <summary>
        /// Routes val into the dictionary matching its runtime type, adding the key's name or
        /// overwriting an existing entry. A value of any other type, for example a double or long,
        /// matches no branch and is not stored.
        /// </summary>
        void Set(Save slot, SaveKeys key, object val)
        {
            if (val is string)
            {
                if (!slot.stringDictionary.ContainsKey(key.ToString()))
                    slot.stringDictionary.Add(key.ToString(), (string)val);
                else
                    slot.stringDictionary[key.ToString()] = (string)val;
            }
            else if (val is int)
            {
                if (!slot.intDictionary.ContainsKey(key.ToString()))
                    slot.intDictionary.Add(key.ToString(), (int)val);
                else
                    slot.intDictionary[key.ToString()] = (int)val;
            }
            else if (val is float)
            {
                if (!slot.floatDictionary.ContainsKey(key.ToString()))
                    slot.floatDictionary.Add(key.ToString(), (float)val);
                else
                    slot.floatDictionary[key.ToString()] = (float)val;
            }
            else if (val is bool)
            {
                if (!slot.boolDictionary.ContainsKey(key.ToString()))
                    slot.boolDictionary.Add(key.ToString(), (bool)val);
                else
                    slot.boolDictionary[key.ToString()] = (bool)val;
            }
        }

        #endregion

        #region Getters
        /// <summary>
        /// Each getter looks only in its own typed dictionary. For example, a value saved through
        /// the int branch is not found by GetFloat, which returns defaultVal.
        /// </summary>
        bool GetBool(Save slot, SaveKeys key, bool defaultVal)
        {
            if (slot.boolDictionary.ContainsKey(key.ToString()))
                return slot.boolDictionary[key.ToString()];
            return defaultVal;
        }

        int GetInt(Save slot, SaveKeys key, int defaultVal)
        {
            if (slot.intDictionary.ContainsKey(key.ToString()))
                return slot.intDictionary[key.ToString()];
            return defaultVal;
        }

        float GetFloat(Save slot, SaveKeys key, float defaultVal)
        {
            if (slot.floatDictionary.ContainsKey(key.ToString()))
                return slot.floatDictionary[key.ToString()];
            return defaultVal;
        }

        string GetString(Save slot, SaveKeys key, string defaultVal)
        {
            if (slot.stringDictionary.ContainsKey(key.ToString()))
                return slot.stringDictionary[key.ToString()];
            return defaultVal;
        }

        #endregion

    }
}
