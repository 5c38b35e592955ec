/*
 * Blocks a passage until the player uses the item chosen in neededItem, tinting its child light to
 * match in the editor. CheckItem enables the trigger's interaction only while the player has that
 * item. ZatvorTuKytku opens the blocker once: it plays a sound, starts the child animation,
 * disables the BoxCollider2D and takes the item.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;

public class PortalBlockerMain : MonoBehaviour
{
    public InventorySystem.InventoryItem neededItem = InventorySystem.InventoryItem.Blue;

    public bool Otevrena = false;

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

    /// <summary>
    /// Runs on inspector changes, so the light colour previews the chosen item in the editor.
    /// </summary>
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
        // Otevrena makes opening one-shot, so a repeated interaction neither replays the sound nor
        // removes the item again.
        if (!Otevrena)
        {
            Otevrena = true;
            GameObject.Find("Sounds/PortalSound").GetComponent<AudioSource>().Play();
            transform.Find("propadavaci_kytka_1").GetComponent<Animator>().enabled = true;
            GetComponent<BoxCollider2D>().enabled = false;

            Player.GetComponent<InventorySystem>().RemoveItem(neededItem);
        }
    }
}
