/*
 * Forwards one parameterless call, EventAfterAnimFce, to the _EventAfterAnim UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventAfterAnim : MonoBehaviour
{
    public UnityEvent _EventAfterAnim;
    public void EventAfterAnimFce()
    {
        _EventAfterAnim.Invoke();
    }
}
