/*
 * Sequence step that sets the shared GameInfo.GameState to the chosen value and finishes within
 * Execute.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Change Game State", 6100)]
    public class ChangeGameState : CaraBase
    {
        /// <summary>Сменить состояние игры</summary>

        public BRATENO.System.GameInfo.GameStateEnum GameState;

        public override void Execute()
        {
            BRATENO.System.GameInfo.GameState = GameState;
            _complete = true;
        }
    }
}
