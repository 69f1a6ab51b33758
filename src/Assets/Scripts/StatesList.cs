using UnityEngine;

namespace BRATENO.System
{
    // список состояний ключевых объектов
    public static class States
    {
        // массив с данными состояний ключевых объектов
        public static bool[] States1 = new bool[100];

        // ------------------------------------------------------------
        public static void ResetToDefault()
        {
            for (int a = 0; a < 100; a++)
            {
                States1[a] = false;
            }
        }

        // ------------------------------------------------------------
        public static void Save()
        {
            for (int a = 0; a < 100; a++)
            {
                _states1[a] = States1[a];
            }
        }

        // ------------------------------------------------------------
        public static void Load()
        {
            for (int a = 0; a < 100; a++)
            {
                States1[a] = _states1[a];
            }
        }

        // переменная для сохранения игры
        private static bool[] _states1 = new bool[100];
    }
}
