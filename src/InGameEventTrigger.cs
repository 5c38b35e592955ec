/*
 * Raises UnityEvents when an object tagged Player enters or leaves this 2D trigger. While the
 * player is inside, it also raises EventOnTriggerInteractPlayer in each frame where Interaction
 * fired. IsInTrigger carries the inside state from the trigger callbacks to Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InGameEventTrigger : MonoBehaviour
{
    public UnityEvent EventOnTriggerEnterPlayer;
    public UnityEvent EventOnTriggerExitPlayer;
    public UnityEvent EventOnTriggerInteractPlayer;
    public InputMaster controls;
    bool IsInTrigger;
    bool SendedInteractOnce;

    void Awake()
    {
        controls = new InputMaster();
    }
    void OnEnable()
    {
        controls.Enable();
    }
    void OnDisable()
    {
        controls.Disable();
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.tag=="Player")
        {
            EventOnTriggerEnterPlayer.Invoke();
	    IsInTrigger =true;
        }

    }

    void OnTriggerExit2D(Collider2D collision) {
        if(collision.tag=="Player")
        {
            EventOnTriggerExitPlayer.Invoke();
	    IsInTrigger =false;
        }
    }

    void Update()
    {
            // triggered is true only in the frame the action fired, so one press invokes the event
            // once.
            if (controls.Player.Interaction.triggered && IsInTrigger == true)
            {
                EventOnTriggerInteractPlayer.Invoke();
            }
    }

}
