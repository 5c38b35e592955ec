/*
 * Fetches a line from a per-language text database named after the enum member, then fills it in.
 * The line is split on '~', integer segments are swapped for caller strings, and button-marker
 * segments become sprite tags for the configured platform.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace NorneLix
{
    public class Localization
    {
        public static string GetStringFromLine(int LineNumber, MainConfig.LocalizationDatabases Database = MainConfig.LocalizationDatabases.TextDatabase, string[] TextToReplace = null)
        {
            string currentDirectory = Directory.GetCurrentDirectory();

            string path = currentDirectory + "\\DATA\\localization\\" + MainConfig.GetLanguage() + "\\" + Database + ".txt";
            // LineNumber is 1-based. Zero, negative values or values past the last line log an
            // error and return "ERROR n" instead of throwing.
            if (LineNumber < 1 || LineNumber > File.ReadAllLines(path).Length)
            {
                Debug.LogError("Couldn't find the string #" + LineNumber + " in the database.");
                return "ERROR " + LineNumber;
            }
            else
            {
                return MakeTheStringOkay(File.ReadAllLines(path)[LineNumber - 1], TextToReplace);
            }
        }

        private static string MakeTheStringOkay(string InputString, string[] TextToReplace = null)
        {
            string[] texts = InputString.Split('~');

            int c = -1;

            for (int i = 0; i < texts.Length; i++)
            {
                // Example: "Press ~0~ now" with {"Space"} gives "Press Space now". If the array is
                // null or too short, the digits stay in place.
                if (int.TryParse(texts[i], out c))
                {
                    if (TextToReplace == null || TextToReplace.Length - 1 < c)
                    {
                        Debug.LogError("Nenalezen text pro nahrazení " + InputString);
                    }
                    else
                    {
                        texts[i] = TextToReplace[c];
                    }
                }

                if (texts[i].Contains("NorneLixButton"))
                {
                    // Drops the first marker-length characters and prefixes the platform, so
                    // "NorneLixButtonA" on platform "PC" gives "<sprite name=PCA>".
                    texts[i] = "<sprite name=" + MainConfig.GetPlatform() + texts[i].Remove(0, "NorneLixButton".Length) + ">";
                }
            }

            return string.Concat(texts);
        }
    }
}
