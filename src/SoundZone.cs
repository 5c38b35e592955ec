/*
 * Mixes background music per area. Each of the 16 flags gives a target volume of 1 or 0 for one
 * child AudioSource of the object tagged Music. While a collider stays in this zone, the volumes
 * step toward those targets. Flags map by order to child indices 0 to 15, so Music needs at least
 * 16 children.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundZone : MonoBehaviour
{
    private GameObject Music;

    public bool Cathedral_MW_Tuning_and_Patina = true;
    public bool CHX_Beautiful_Reflective_Pad_MW_Is_Bright = true;
    public bool CHX_Full_Pad = true;
    public bool CHX_Incessant = true;
    public bool CHX_Soft_Pad = true;
    public bool CHX_The_Menace = true;
    public bool Darwin_Percussion_Ensemble = true;
    public bool Epic_Percussion_Ensemble = true;
    public bool Harmonic_Violin = true;
    public bool Noise_to_Gate_Ratio_MW_Gate_and_Filter = true;
    public bool Pad_0007 = true;
    public bool Pipes_and_Bombs = true;
    public bool Strings_Flautando = true;
    public bool Tape_Orchestra_Synth = true;
    public bool Timpani_Superballs = true;
    public bool XXL_Percussion = true;

    /// <summary>
    /// Filled in Start, replacing whatever the inspector held; entry a is the target for child a.
    /// </summary>
    public List<int> ListOfValues = new List<int>();

    void Start()
    {
        Music = GameObject.FindWithTag("Music");
        List<int> list = new List<int>();
        // Convert.ToInt32 maps true to 1 and false to 0, and this order must match the children's
        // order under Music.
        list.Add(System.Convert.ToInt32(Cathedral_MW_Tuning_and_Patina));
        list.Add(System.Convert.ToInt32(CHX_Beautiful_Reflective_Pad_MW_Is_Bright));
        list.Add(System.Convert.ToInt32(CHX_Full_Pad));
        list.Add(System.Convert.ToInt32(CHX_Incessant));
        list.Add(System.Convert.ToInt32(CHX_Soft_Pad));
        list.Add(System.Convert.ToInt32(CHX_The_Menace));
        list.Add(System.Convert.ToInt32(Darwin_Percussion_Ensemble));
        list.Add(System.Convert.ToInt32(Epic_Percussion_Ensemble));
        list.Add(System.Convert.ToInt32(Harmonic_Violin));
        list.Add(System.Convert.ToInt32(Noise_to_Gate_Ratio_MW_Gate_and_Filter));
        list.Add(System.Convert.ToInt32(Pad_0007));
        list.Add(System.Convert.ToInt32(Pipes_and_Bombs));
        list.Add(System.Convert.ToInt32(Strings_Flautando));
        list.Add(System.Convert.ToInt32(Tape_Orchestra_Synth));
        list.Add(System.Convert.ToInt32(Timpani_Superballs));
        list.Add(System.Convert.ToInt32(XXL_Percussion));
        ListOfValues = list;
    }



    /// <summary>
    /// There is no tag check, so any collider staying here drives the fade. Each call moves a
    /// volume 0.01 toward its target, so going from 0 to 1 takes 100 calls.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        for (int a = 0; a < 16; a++)
        {
            if (Music.transform.GetChild(a).GetComponent<AudioSource>().volume < ListOfValues[a])
            {
                Music.transform.GetChild(a).GetComponent<AudioSource>().volume = Music.transform.GetChild(a).GetComponent<AudioSource>().volume + 1 / 100f;
            }
            else if (Music.transform.GetChild(a).GetComponent<AudioSource>().volume > ListOfValues[a])
            {
                Music.transform.GetChild(a).GetComponent<AudioSource>().volume = Music.transform.GetChild(a).GetComponent<AudioSource>().volume - 1 / 100f;
            }
        }
    }

}
