/*
 * A platform that changes when the player uses the item chosen in neededItem. CheckItem enables
 * the trigger's interaction only while the player has that item. ZatvorTuKytku, once, plays a
 * sound, sets the PlatformEffector2D rotational offset to 0 and removes the item.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;

public class PropadMain : MonoBehaviour
{
    public bool Propada = true;

    public InventorySystem.InventoryItem neededItem = InventorySystem.InventoryItem.Blue;

    private GameObject Trigger;

    private GameObject Player;

    public InputMaster controls;

    void Awake()
    {
        controls = new InputMaster();
    }

    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }

    void OnValidate()
    {
        switch (neededItem)
        {
            case InventorySystem.InventoryItem.Red:
                transform.Find("Light 2D").GetComponent<Light2D>().color = new Color32(245, 90, 80, 255);
                break;
            case InventorySystem.InventoryItem.Green:
                transform.Find("Light 2D").GetComponent<Light2D>().color = new Color32(245, 245, 80, 255);
                break;
            // Blue leaves the light's current colour unchanged here.
            case InventorySystem.InventoryItem.Blue:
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
        if (Player.GetComponent<InventorySystem>().HaveItem(neededItem))
        {
            Trigger.GetComponent<InteractiveObject>().InteractionEnabled = true;
        }
        else
        {
            Trigger.GetComponent<InteractiveObject>().InteractionEnabled = false;
        }
    }

    public void ZatvorTuKytku()
    {


        // Propada starts true and is cleared here, so the effector change and the item removal
        // happen only once.
        if (Propada)
        {
            Propada = false;
            GameObject.Find("Sounds/PropadSound").GetComponent<AudioSource>().Play();
            GetComponent<PlatformEffector2D>().rotationalOffset = 0f;
            Player.GetComponent<InventorySystem>().RemoveItem(neededItem);
        }
    }
}
