/*
 * Fills UI text from the current language table and then removes itself, so each label is
 * translated once when it loads. LocalSystem picks the language table in its static constructor on
 * first use and passes lookups to it; DialogElement carries a dialog line's face, name and
 * message.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BRATENO.System;

namespace BRATENO.Local
{
    public class LocalizationText : MonoBehaviour
    {
        public string TextID;
        private Text             _text;
        private TextMeshProUGUI _textPro;

        private void Awake()
        {
            _text = GetComponent<Text>();
            // A legacy Text takes priority; with neither component present nothing is set.
            if (_text == null)
            {
                _textPro = GetComponent<TextMeshProUGUI>();
                if (_textPro != null)
                {
                    _textPro.text = LocalSystem.GetLocalText(TextID);
                }
            }
            else
            {
                _text.text = LocalSystem.GetLocalText(TextID);
            }
            
            // Removes only this component, not the GameObject; the text is not refreshed
            // afterwards.
            Destroy(this);
        }
    }
    
    public struct DialogElement
    {
        public string Face;
        public string Name;
        public string Msg;

        public DialogElement(string face, string name, string msg)
        {
            Face = face;
            Name = name;
            Msg  = msg;
        }
    }
    
    public static class LocalSystem
    {
        private static LngBase _lng;
        
        static LocalSystem()
        {
            _lng = GetCurrentLng();
        }

        public static string GetLocalText(string textID)
        {
            return _lng.GetTextByID(textID);
        }
        
        public static DialogElement[] GetLocalDialog(string textID)
        {
            return _lng.GetDialogByID(textID);
        }

        private static LngBase GetCurrentLng()
        {
            // Every language value, matched or not, gets LngRU, and it is read only once because
            // the static constructor runs once.
            LngBase lng = GameInfo.CurrentLanguage switch
            {
                GameInfo.LocalEnum.RU      => new LngRU(),
                _                          => new LngRU()
            };
            
            // Init dictionary
            lng.Init();

            return lng;
        }
    }
}
