/*
 * Reads and writes settings kept one per line in DATA\config\main.txt under the working directory.
 * Every getter rereads the whole file and takes a fixed zero-based line: 0 platform, 1 language, 2
 * fullscreen flag, 3 and 4 resolution, 5 quality, 6 music level and 7 sounds level.
 * ChangeConfigItem writes by the same indices, so both sides must keep to this layout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace NorneLix
{
    public class MainConfig
    {
        /// <summary>
        /// Cislo is a zero-based line index. The file must already have that line, because the
        /// array is not grown before it is written back.
        /// </summary>
        public static void ChangeConfigItem(int Cislo, string Data)
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);
            ArrayRadku[Cislo] = Data;
            File.WriteAllLines(path, ArrayRadku);
        }

        public static string GetPlatform()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            return ArrayRadku[0];
        }
        public static string GetLanguage()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            return ArrayRadku[1];
        }

        public static bool GetIsFullscreem()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            // Only the exact text "1" counts as fullscreen; any other value, including "true",
            // gives false.
            if (ArrayRadku[2] == "1")
                return true;
            else
                return false;
        }

        public static Vector2 GetResolution()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);
            // int.Parse throws if either line is not a plain integer.
            int ResolutionX = int.Parse(ArrayRadku[3]);
            int ResolutionY = int.Parse(ArrayRadku[4]);

            return new Vector2(ResolutionX, ResolutionY);
        }

        public static int GetQuality()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            return int.Parse(ArrayRadku[5]);
        }

        public static int GetSoundsLevel()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            return int.Parse(ArrayRadku[7]);
        }
        public static int GetMusicLevel()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            return int.Parse(ArrayRadku[6]);
        }

        public static float GetSoundsLevelOK()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            // Scales the stored level linearly: 0 gives -20, 50 gives 0 and 100 gives 20.
            return int.Parse(ArrayRadku[7])/2.5f -20;
        }

        public static float GetMusicLevelOK()
        {
            string path = Directory.GetCurrentDirectory() + "\\DATA\\config\\main.txt";
            string[] ArrayRadku = File.ReadAllLines(path);

            return int.Parse(ArrayRadku[6])/2.5f -20;
        }

        /// <summary>
        /// Localization turns member names into file names, so renaming a member changes which .txt
        /// file is read.
        /// </summary>
        public enum LocalizationDatabases
        {
            TextDatabase,
            TextDatabaseMenuEtc,
            TextDatabaseUI,
            TextDatabaseConfig
        }
    }
}
