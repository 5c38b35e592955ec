/*
 * Tracks three collectible items as boolean flags and mirrors each in a slot image under
 * Canvas/InGame/Inventory/Items. Adding or removing an item sets its flag and swaps the slot
 * texture between the item's own texture and the shared KapkaDis texture. HaveItem reads the flag
 * back for other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySystem : MonoBehaviour
{

    public Texture2D KapkaDis;
    public Texture2D KapkaR;
    public Texture2D KapkaG;
    public Texture2D KapkaB;


    private GameObject itemR;
    private GameObject itemG;
    private GameObject itemB;

    public bool HaveR = false;
    public bool HaveG = false;
    public bool HaveB = false;


    /// <summary>
    /// Slots are looked up once here, so AddItem or RemoveItem called before Start would hit null
    /// references.
    /// </summary>
    void Start()
    {
        GameObject Canvas = GameObject.Find("Canvas");
        itemR = Canvas.transform.Find("InGame/Inventory/Items/R").gameObject;
        itemG = Canvas.transform.Find("InGame/Inventory/Items/G").gameObject;
        itemB = Canvas.transform.Find("InGame/Inventory/Items/B").gameObject;
    }

    void Update()
    {

    }
    public enum InventoryItem
    {
        Red = 0,
        Green = 1,
        Blue = 2
    }


    /// <summary>
    /// Repeating a removal just leaves the flag false and the empty texture in place; a value
    /// outside the enum matches no case and changes nothing.
    /// </summary>
    public void RemoveItem(InventoryItem item)
    {
        switch (item)
        {
            case InventoryItem.Red:
                HaveR = false;
                itemR.GetComponent<RawImage>().texture = KapkaDis;
                break;
            case InventoryItem.Green:
                HaveG = false;
                itemG.GetComponent<RawImage>().texture = KapkaDis;
                break;
            case InventoryItem.Blue:
                HaveB = false;
                itemB.GetComponent<RawImage>().texture = KapkaDis;
                break;
        }
    }

    public void AddItem(InventoryItem item)
    {
        switch (item)
        {
            case InventoryItem.Red:
                HaveR = true;
                itemR.GetComponent<RawImage>().texture = KapkaR;
                break;
            case InventoryItem.Green:
                HaveG = true;
                itemG.GetComponent<RawImage>().texture = KapkaG;
                break;
            case InventoryItem.Blue:
                HaveB = true;
                itemB.GetComponent<RawImage>().texture = KapkaB;
                break;
        }
    }

    /// <summary>
    /// Any value outside the three enum members reports false.
    /// </summary>
    public bool HaveItem(InventoryItem item)
    {
        switch (item)
        {
            case InventoryItem.Red:
                return HaveR;
            case InventoryItem.Green:
                return HaveG;
            case InventoryItem.Blue:
                return HaveB;
            default:
                return false;

        }
    }


}
