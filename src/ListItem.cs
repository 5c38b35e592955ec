/*
 * Holds inspector-assigned events that a list controller fires when this entry is highlighted,
 * confirmed, or given left or right input. EventOnValidate fires at Start and whenever the editor
 * validates the component.
 */
using UnityEngine;
using UnityEngine.Events;


public class ListItem : MonoBehaviour
{
    public UnityEvent EventLateSelect;
    public UnityEvent EventOnValidate;

    public UnityEvent EventOnEnter;
    public UnityEvent EventOnRight;
    public UnityEvent EventOnLeft;

    public void LateSelect()
    {
        EventLateSelect.Invoke();
    }

    void Start()
    {
        EventOnValidate.Invoke();
    }
    /// <summary>
    /// Unity calls this in the editor when inspector values change, so EventOnValidate listeners
    /// can also run outside play mode.
    /// </summary>
    private void OnValidate()
    {
        EventOnValidate.Invoke();
    }

    public void StartEventOnEnter()
    {
        EventOnEnter.Invoke();
    }

    public void StartEventOnRight()
    {
        EventOnRight.Invoke();
    }

    public void StartEventOnLeft()
    {
        EventOnLeft.Invoke();
    }
}
