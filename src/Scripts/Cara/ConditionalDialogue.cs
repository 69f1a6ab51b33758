/*
 * Sequence step that starts one of two localized dialogs through the shared DialogManager. It
 * picks DialogID when the condition holds and NoConditionDialogID otherwise, then stays pending
 * until the manager reports Complete. The manager reference is taken in Start, so Execute needs
 * Start to have run first.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Conditions/Dialogue", 5000)]
    public class ConditionalDialogue : CaraBase
    {
        public string DialogID;

        public ConditionsEnum ConditionsType;
        public int ConditionID;
        public string NoConditionDialogID;

        private BRATENO.System.DialogManager _dm;
        private bool _working;
        private bool _condition;

        public override void Execute()
        {
            _complete = false;
            _working = true;
            _condition = false;

            // The item condition holds for a count above zero and the state condition for a true
            // flag; ConditionID indexes the matching array. Example: an item slot holding 0 picks
            // NoConditionDialogID.
            switch (ConditionsType)
            {
                case ConditionsEnum.item:

                    if (BRATENO.System.Items.Values[ConditionID] > 0)
                    {
                        _condition = true;
                    }
                    break;

                case ConditionsEnum.state:

                    if (BRATENO.System.States.Values[ConditionID])
                    {
                        _condition = true;
                    }
                    break;
            }

            if (_condition)
            {
                _dm.StartDialog(BRATENO.Local.LocalSystem.GetLocalDialog(DialogID));
            }
            else
            {
                _dm.StartDialog(BRATENO.Local.LocalSystem.GetLocalDialog(NoConditionDialogID));
            }
        }
        private void Start()
        {
            _dm = BRATENO.System.GameInfo.DialogManager;
        }

        /// <summary>
        /// Once started, this copies the manager's Complete flag every frame, so the runner
        /// advances after the dialog ends.
        /// </summary>
        private void Update()
        {
            if (_working)
            {
                _complete = _dm.Complete;
            }
        }
    }
}
