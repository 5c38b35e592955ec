/*
 * Drives a trigger zone the player can use. It fires inspector-wired events when an object tagged
 * Player enters, leaves, or presses the Interaction action while inside. It also writes its
 * localized text into the single shared prompt at Canvas/InGame/Interaction. Text comes from
 * Localization by TextID and Databaze, and the prompt is grey when InteractionEnabled is false and
 * white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using NorneLix;


public class InteractiveObject : MonoBehaviour
{


    public InputMaster controls;

    public MainConfig.LocalizationDatabases Databaze;

    public int TextID;

    public string Text;

    public bool InteractionEnabled = true;

  

    public UnityEvent EventOnTriggerEnterPlayer;

    public UnityEvent EventOnTriggerExitPlayer;

    public UnityEvent EventOnTriggerInteractPlayer;

    private bool IsInTrigger = false;

  

    void Start()
    {
        Text = Localization.GetStringFromLine(TextID, Databaze, null);
    }

    /// <summary>
    /// Also runs when inspector values change in the editor, keeping Text in step with TextID and
    /// Databaze.
    /// </summary>
    void OnValidate()
    {
        Text = Localization.GetStringFromLine(TextID, Databaze, null);
    }

    /// <summary>
    /// Re-reads Text and repaints the shared prompt only while the player is inside. Changing
    /// InteractionEnabled alone does not recolour a visible prompt until this or the next entry
    /// runs.
    /// </summary>
    public void UpdateText()
    {
        Text = Localization.GetStringFromLine(TextID, Databaze, null);
        if (IsInTrigger)
        {
            GameObject UiText = GameObject.Find("Canvas").transform.Find("InGame/Interaction").gameObject;
            if (InteractionEnabled)
            {
                UiText.GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);            
            }
            else
            {
                UiText.GetComponent<TextMeshProUGUI>().color = new Color32(100, 100, 100, 255);
            }
            // Slot 0 of TextToReplace must exist; the prompt's own UpdateText then applies it.
            UiText.GetComponent<TMP_Localization>().TextToReplace[0] = Text;
            UiText.GetComponent<TMP_Localization>().UpdateText();
        }
    }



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

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Listeners run before the colour is picked below, so one that changes
            // InteractionEnabled already affects this entry's prompt colour.
            EventOnTriggerEnterPlayer.Invoke();
            IsInTrigger = true;
            GameObject UiText = GameObject.Find("Canvas").transform.Find("InGame/Interaction").gameObject;
            if (InteractionEnabled)
            {
                UiText.GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            }
            else
            {
                UiText.GetComponent<TextMeshProUGUI>().color = new Color32(100, 100, 100, 255); 
            }         
            UiText.GetComponent<TMP_Localization>().TextToReplace[0] = Text;
            UiText.GetComponent<TMP_Localization>().UpdateText();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            EventOnTriggerExitPlayer.Invoke();
            IsInTrigger = false;
            GameObject UiText = GameObject.Find("Canvas").transform.Find("InGame/Interaction").gameObject;
            // The prompt is cleared only if it still holds this object's text, so leaving one zone
            // while standing in another with different text keeps the other prompt.
            if (UiText.GetComponent<TMP_Localization>().TextToReplace[0] == Text)
            {
                UiText.GetComponent<TMP_Localization>().TextToReplace[0] = "";
                UiText.GetComponent<TMP_Localization>().UpdateText();
            }
        }
    }







    void Update()
    {
        if (controls.Player.Interaction.triggered)
        {
            // Every instance sees the action, so the IsInTrigger check limits the event to the
            // zone the player stands in.
            if (IsInTrigger && InteractionEnabled)
            {
                EventOnTriggerInteractPlayer.Invoke();

            }

        }
    }

    
}
