/*
 * Moves the camera toward target after StartCutscene, with CameraScript turned off so it stops
 * resetting the position each frame, then enables the Animator on Oko once within 0.5 units.
 */
using UnityEngine;
using UnityEngine.Events;

public class CameraCutsceneStart : MonoBehaviour
{
    public GameObject Oko;
    public Transform target;
    public float speed;
    public bool StartMoving = false;

    public void StartCutscene()
    {
        GetComponent<CameraScript>().enabled = false;
        StartMoving = true;
    }

    void Update()
    {
        if (StartMoving)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
            
            // StartMoving is cleared first, so the Animator is enabled only once.
            if(Vector3.Distance(transform.position, target.position) < 0.5) {
	            StartMoving = false;
	            DovolteMiAbychNaVasMrknul();
		}

        }

        
        
        
    }

    void DovolteMiAbychNaVasMrknul()
    {
        Oko.GetComponent<Animator>().enabled = true;
    }
}
