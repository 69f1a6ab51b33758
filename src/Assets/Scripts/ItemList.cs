/*
 * Keeps item counts in a fixed array of 100 slots indexed by item. A second array is filled by
 * Save and copied back by Load, so loading restores the counts from the last save. A count above
 * zero means the item is owned: slot 0 is read by FlashlightController and slot 4 by
 * PlayerController.
 */
using UnityEngine;

namespace BRATENO.System
{
    // список заимствованных предметов
    public static class Items
    {
        // массив с данными предметов
        // 0 - фонарик
        // 1 - бинт
        // 2 - настая
        // 3 - лекарства
        // 4 - писталет
        public static int[] Values = new int[100];

        // ------------------------------------------------------------
        public static void ResetToDefault()
        {
            // The loops use a hard-coded 100 that must match both array sizes.
            for (int a = 0; a < 100; a++)
            {
                Values[a] = 0;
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
        private static int[] _savedValues = new int[100];
    }
}
