using UnityEngine;

namespace BRATENO.System
{
    /// <summary>
    /// Lets scene objects call GameInfo.Save and Load. LoadGame also reloads the saved scene.
    /// </summary>
    public class SaveLoad : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SaveGame()
        {
            GameInfo.Save();
        }

        public void LoadGame()
        {
            GameInfo.Load();
        }
    }
}
