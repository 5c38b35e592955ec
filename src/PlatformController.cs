/*
 * Lets the player drop through a platform by holding down inside its trigger, which turns off the
 * object's first PolygonCollider2D.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour
{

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

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Both checks run on every stay call. Once the player's pivot is below the platform's,
            // the collider comes back even with down still held, and leaving the trigger restores
            // it too.
            if (controls.Player.Move.ReadValue<Vector2>().y < -0.5f)
            {
                GetComponents<PolygonCollider2D>()[0].enabled = false;
            }
            if (collision.transform.position.y < transform.position.y)
            {
                GetComponents<PolygonCollider2D>()[0].enabled = true;
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            GetComponents<PolygonCollider2D>()[0].enabled = true;
        }
    }
}
