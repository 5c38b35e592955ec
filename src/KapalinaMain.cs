/*
 * A water source that gives the player the item chosen in giveWater, tinting its child light to
 * match in the editor. CheckItem allows interaction only while the player lacks that item, and
 * NavalWater grants it and then rechecks.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;

public class KapalinaMain : MonoBehaviour
{
    public InventorySystem.InventoryItem giveWater = InventorySystem.InventoryItem.Blue;

    private GameObject Trigger;

    private GameObject Player;

    void OnValidate()
    {
        switch (giveWater)
        {
            case InventorySystem.InventoryItem.Red:
                transform.Find("Light 2D").GetComponent<Light2D>().color = new Color32(245, 90, 80, 255);
                break;
            case InventorySystem.InventoryItem.Green:
                transform.Find("Light 2D").GetComponent<Light2D>().color = new Color32(245, 245, 80, 255);
                break;
            case InventorySystem.InventoryItem.Blue:
                transform.Find("Light 2D").GetComponent<Light2D>().color = new Color32(80, 90, 245, 255);
                break;
        }
    }

    void Start()
    {
        Trigger = transform.Find("Trigger").gameObject;
        Player = GameObject.FindWithTag("Player");
    }

    public void CheckItem()
    {
        if (!Player.GetComponent<InventorySystem>().HaveItem(giveWater))
        {
            Trigger.GetComponent<InteractiveObject>().InteractionEnabled = true;
        }
        else
        {
            Trigger.GetComponent<InteractiveObject>().InteractionEnabled = false;
        }
    }


    /// <summary>
    /// After AddItem, CheckItem turns the trigger's interaction off; the prompt colour only follows
    /// once InteractiveObject.UpdateText runs or the player re-enters.
    /// </summary>
    public void NavalWater()
    {
        GameObject.Find("Sounds/WaterSound").GetComponent<AudioSource>().Play();
        Player.GetComponent<InventorySystem>().AddItem(giveWater);
        CheckItem();
    }




}
