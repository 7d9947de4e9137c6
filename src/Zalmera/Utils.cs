/*
 * String conversions for saved data: DataContract XML as plain text, '|'-separated integer lists,
 * and typed key-value access on a Save slot that keeps separate string, int, float and bool
 * dictionaries. Set picks the dictionary by runtime type, and each getter returns the caller's
 * default when the key is absent.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;

namespace Zalmera
{
    public class Utils
    {
        /// <summary>
        /// Uses the object's runtime type, so the matching Deserialize needs that same type. The
        /// reader decodes the written bytes with its default UTF-8 encoding.
        /// </summary>
        public static string Serialize(object obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            using (StreamReader reader = new StreamReader(memoryStream))
            {
                DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
                serializer.WriteObject(memoryStream, obj);
                memoryStream.Position = 0;
                return reader.ReadToEnd();
            }
        }

        public static T Deserialize<T>(string xmlString)
        {
            // An empty or whitespace-only string gives default(T); a null string throws on Trim.
            if (xmlString.Trim().Length == 0)
                return default(T);
            using (Stream stream = new MemoryStream())
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(xmlString);
                stream.Write(data, 0, data.Length);
                stream.Position = 0;
                DataContractSerializer deserializer = new DataContractSerializer(typeof(T));
                return (T)deserializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Every value is followed by '|': [1, 2] becomes "1|2|", and an empty list becomes "".
        /// </summary>
        public static string ConvertIntListToString(List<int> list)
        {
            string str = string.Empty;
            for (int ct = 0; ct < list.Count; ct++)
            {
                str += list[ct] + "|";
            }
            return str;
        }

        public static List<int> ConvertStringToIntList(string str)
        {
            List<int> list = new List<int>();
            string[] strings = str.Split('|');

            // The last segment is skipped because the trailing '|' leaves it empty: "1|2|" gives
            // [1, 2]. Without the trailing bar, the last number is lost: "1|2" gives [1]. An empty
            // string gives an empty list, and a non-numeric segment throws a FormatException.
            for (int ct = 0; ct < strings.Length - 1; ct++)
            {
                list.Add(int.Parse(strings[ct]));
            }
            return list;
        }

        #region Save
        /// <summary>
        /// Adds the key or overwrites it. Values of any other type, such as long or double, and
        /// null are silently ignored.
        /// </summary>
        public static void Set(Save slot, string key, object val)
        {
            if (val is string)
            {
                if (!slot.stringDictionary.ContainsKey(key))
                    slot.stringDictionary.Add(key, (string)val);
                else slot.stringDictionary[key] = (string)val;
            }
            else if (val is int)
            {
                if (!slot.intDictionary.ContainsKey(key))
                    slot.intDictionary.Add(key, (int)val);
                else slot.intDictionary[key] = (int)val;
            }
            else if (val is float)
            {
                if (!slot.floatDictionary.ContainsKey(key))
                    slot.floatDictionary.Add(key, (float)val);
                else slot.floatDictionary[key] = (float)val;
            }
            else if (val is bool)
            {
                if (!slot.boolDictionary.ContainsKey(key))
                    slot.boolDictionary.Add(key, (bool)val);
                else slot.boolDictionary[key] = (bool)val;
            }
        }

        public static bool GetBool(Save slot, string key, bool defaultVal)
        {
            if (slot.boolDictionary.ContainsKey(key))
                return slot.boolDictionary[key];
            return defaultVal;
        }
        public static int GetInt(Save slot, string key, int defaultVal)
        {
            if (slot.intDictionary.ContainsKey(key))
                return slot.intDictionary[key];
            return defaultVal;
        }
        public static float GetFloat(Save slot, string key, float defaultVal)
        {
            if (slot.floatDictionary.ContainsKey(key))
                return slot.floatDictionary[key];
            return defaultVal;
        }
        public static string GetString(Save slot, string key, string defaultVal)
        {
            if (slot.stringDictionary.ContainsKey(key))
                return slot.stringDictionary[key];
            return defaultVal;
        }
        #endregion
    }
}
