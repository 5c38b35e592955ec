/*
 * Keeps the camera at a fixed offset from FollowedObject; the offset is taken once in Start from
 * their starting positions.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject FollowedObject;
    private Vector3 Offset;
    void Start()
    {
        Offset = transform.position - FollowedObject.transform.position;
    }

    void Update()
    {
        transform.position = FollowedObject.transform.position + Offset;
    }
}
