/*
 * Stores 100 on/off flags for key objects. A second array is filled by Save and copied back by
 * Load, so loading restores the flags from the last save. Slot 0 records whether the flashlight is
 * switched on.
 */
using UnityEngine;

namespace BRATENO.System
{
    // список состояний ключевых объектов
    public static class States
    {
        // массив с данными состояний ключевых объектов
        public static bool[] Values = new bool[100];

        // ------------------------------------------------------------
        public static void ResetToDefault()
        {
            // The loops use a hard-coded 100 that must match both array sizes.
            for (int a = 0; a < 100; a++)
            {
                Values[a] = false;
            }
        }

        // ------------------------------------------------------------
        public static void Save()
        {
            for (int a = 0; a < 100; a++)
            {
                _savedValues[a] = Values[a];
            }
        }

        // ------------------------------------------------------------
        public static void Load()
        {
            for (int a = 0; a < 100; a++)
            {
                Values[a] = _savedValues[a];
            }
        }

        // переменная для сохранения игры
        private static bool[] _savedValues = new bool[100];
    }
}
