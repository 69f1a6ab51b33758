/*
 * Sequence step that starts the localized dialog for DialogID on the shared DialogManager, which
 * it takes in Start. Afterwards it copies the manager's Complete flag every frame, so the sequence
 * waits until the dialog ends.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Dialogue", 6103)]
    public class Dialogue : CaraBase
    {
        public string DialogID;

        private BRATENO.System.DialogManager _dm;
        private bool _working;

        public override void Execute()
        {
            _complete = false;
            _working = true;
            _dm.StartDialog(BRATENO.Local.LocalSystem.GetLocalDialog(DialogID));
        }

        private void Start()
        {
            _dm = BRATENO.System.GameInfo.DialogManager;
        }

        private void Update()
        {
            if (_working)
            {
                _complete = _dm.Complete;
            }
        }
    }
}
