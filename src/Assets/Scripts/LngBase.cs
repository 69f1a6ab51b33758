/*
 * Base for language tables. A subclass fills ResourceDictionary with text strings and
 * DialogDictionary with arrays of dialog lines in Init, and the two getters look them up by key.
 * Unknown keys do not throw. They return a fixed string, or a one-element dialog built from fixed
 * strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BRATENO.Local
{
    public abstract class LngBase
    {
        public Dictionary<string, string> ResourceDictionary = new Dictionary<string, string>();
        public Dictionary<string, DialogElement[]> DialogDictionary = new Dictionary<string, DialogElement[]>();

        // ------------------------------------------------------------
        public abstract void Init();

        // ------------------------------------------------------------
        // getting text by it's id 
        public string GetTextByID(string value)
        {
            // A null key makes ContainsKey throw ArgumentNullException.
            if (ResourceDictionary.ContainsKey(value))
            {
                return (ResourceDictionary[value]);
            }
            return ("220415");
        }

        // ------------------------------------------------------------
        // getting dialog by it's id 
        public DialogElement[] GetDialogByID(string value)
        {
            if (DialogDictionary.ContainsKey(value))
            {
                return (DialogDictionary[value]);
            }
            // A new array is built on each call, so a caller holding it does not share it with
            // other lookups.
            return (new DialogElement[1] { new DialogElement("220415", "150799", "020986") });
        }

    }
}
