/*
 * Reports a save slot as present when the folder DATA\savegame\<SlotID> exists under the working
 * directory, without checking its contents.
 */
using UnityEngine;
using System.IO;

public class SaveSystem : MonoBehaviour
{
    public static bool IsSave(int SlotID)
    {
        return Directory.Exists(Directory.GetCurrentDirectory() + @"\DATA\savegame\" + SlotID.ToString());
    }
}
