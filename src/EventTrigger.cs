/*
 * Turns input actions into UnityEvents. Interaction invokes EventOnEnterE, and the start of a Move
 * input invokes EventOnRight or EventOnLeft by the sign of its horizontal value. The component
 * builds its own InputMaster in Awake and enables it only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Audio;

public class EventTrigger : MonoBehaviour
{
    public UnityEvent EventOnValidate;
    public UnityEvent EventOnEnterE;
    public UnityEvent EventOnRight;
    public UnityEvent EventOnLeft;
    public InputMaster controls;
    
    void Awake()
    {
        controls = new InputMaster();

        controls.Player.Interaction.started += ctx => StartEventOnEnterE();
        controls.Player.Move.started += ctx => StartEventOnRightLeft();
    }
    void OnEnable()
    {
        controls.Enable();
    }
    void OnDisable()
    {
        controls.Disable();
    }
    void OnValidate()
    {
        EventOnValidate.Invoke();
    }
    public void StartEventOnEnterE()
    {
        EventOnEnterE.Invoke();
    }
    public void StartEventOnRightLeft()
    {
        // A purely vertical Move has x equal to 0, and Mathf.Sign would return 1 for it, so it is
        // rejected here first.
        if(controls.Player.Move.ReadValue<Vector2>().x == 0) return;
        var direction = (int)Mathf.Sign(controls.Player.Move.ReadValue<Vector2>().x);
	
        if(direction == 1)
        {
            EventOnRight.Invoke();
        }

        if(direction == -1)
        {
            EventOnLeft.Invoke();
        }
    }

}
