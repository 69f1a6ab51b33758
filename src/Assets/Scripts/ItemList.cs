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
        public static int[] Items1 = new int[100];

        // ------------------------------------------------------------
        public static void ResetToDefault()
        {
            for (int a = 0; a < 100; a++)
            {
                Items1[a] = 0;
            }
        }

        // ------------------------------------------------------------
        public static void Save()
        {
            for (int a = 0; a < 100; a++)
            {
                _items1[a] = Items1[a];
            }
        }

        // ------------------------------------------------------------
        public static void Load()
        {
            for (int a = 0; a < 100; a++)
            {
                Items1[a] = _items1[a];
            }
        }

        // переменная для сохранения игры
        private static int[] _items1 = new int[100];
    }
}
