/*
 * A component holding only NameOfAudio, a string that defaults to Normal.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public string NameOfAudio = "Normal";
}
