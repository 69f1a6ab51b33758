/*
 * Sequence step that calls GameInfo.Save and finishes within Execute.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Save Game", 6108)]
    public class SaveGame : CaraBase
    {
        public override void Execute()
        {
            BRATENO.System.GameInfo.Save();
            _complete = true;
        }
    }
}
