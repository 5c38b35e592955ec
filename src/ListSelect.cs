/*
 * Runs a vertical text menu built from this object's children, driven by the InputMaster actions.
 * Vertical Move input steps the highlighted index. Horizontal Move input sends right or left
 * events to the highlighted ListItem, and Interaction sends its enter event. Highlighting first
 * resets every child to its localized text and the normal color. It then tints the chosen child
 * and may append a localized action hint.
 */
using NorneLix;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class ListSelect : MonoBehaviour
{
    public Color32 normal = new Color32(255, 255, 255, 255); // FFFFFF
    public Color32 selected = new Color32(251, 222, 140, 255); // FBDE8C

    public bool AddActionButton = true;

    int SelectedItem;
    List<GameObject> Items = new();
    public InputMaster controls;
    float stopwatch;

    void Awake()
    {
        // Both Move handlers subscribe to the same started callback, and each returns early when
        // its own axis reads zero.
        controls = new InputMaster();
        controls.Player.Move.started += ctx => {ChangeItem();};
        controls.Player.Move.started += ctx => {SelectItemLeftRight();};
        controls.Player.Interaction.started += ctx => SelectItem();

    }
    void OnEnable()
	{
        controls.Enable();
        UpdateTexts();
	}
    void OnDisable()
    {
        controls.Disable();
    }

    void Start()
    {
        UpdateTexts();
    }

    void UpdateTexts()
    {
        // Rebuilt from the current children on every enable, while SelectedItem keeps its old
        // value, so it must stay below the new child count.
        Items.Clear();
        for (int i = 0; i < GetComponent<Transform>().childCount; i++)
        {
            Items.Add(GetComponent<Transform>().GetChild(i).gameObject);
        }
        SelectItem(SelectedItem);
    }

    void SelectItem()
    {
        Items[SelectedItem].GetComponent<ListItem>().StartEventOnEnter();
    }

    private void Update() {
        if(controls.Player.Move.ReadValue<Vector2>().x == 0) {
            stopwatch = 0;
            return;
        }
        // While horizontal input is held, the stopwatch keeps growing. After one second, left or
        // right events fire every frame until the stick returns to zero.
        stopwatch += Time.deltaTime;
        if(stopwatch >= 1) {
            SelectItemLeftRight();
        }
    }

    void SelectItemLeftRight()
    {
        if (controls.Player.Move.ReadValue<Vector2>().x == 0) return;
        int dir = (int)Mathf.Sign(controls.Player.Move.ReadValue<Vector2>().x);
        
        if (dir == 1) Items[SelectedItem].GetComponent<ListItem>().StartEventOnRight();
        if (dir == -1) Items[SelectedItem].GetComponent<ListItem>().StartEventOnLeft();
    }

    void ChangeItem()
    {
        if (controls.Player.Move.ReadValue<Vector2>().y == 0) return;
        // Down input (y < 0) gives Sign -1, and times -1 that is +1, so index 2 becomes 3. Up
        // moves toward 0. An index outside the list is ignored, with no wrapping.
        int Entry = (int)Mathf.Sign(controls.Player.Move.ReadValue<Vector2>().y) * -1 + SelectedItem;
        if(Entry >= 0 && Entry < Items.Count)
        {
            SelectItem(Entry);
            SelectedItem = Entry;
        }


    }

    void SelectItem(int ItemId)
    {
        foreach(GameObject item in Items)
        {
            item.GetComponent<TextMeshProUGUI>().text = item.GetComponent<TMP_Localization>().Text;
            item.GetComponent<TextMeshProUGUI>().color = normal;
        }
        string Returnstring = Items[ItemId].GetComponent<TMP_Localization>().Text;

        if(AddActionButton) Returnstring = Returnstring + " " + Localization.GetStringFromLine(1, MainConfig.LocalizationDatabases.TextDatabaseUI, null);
        
        Items[ItemId].GetComponent<TextMeshProUGUI>().text = Returnstring;
        Items[ItemId].GetComponent<TextMeshProUGUI>().color = selected;
        // Runs last, so listeners see the item's final text and selected color.
        Items[ItemId].GetComponent<ListItem>().LateSelect();
    }
} 
