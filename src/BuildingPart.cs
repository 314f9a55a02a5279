using UnityEngine;



public class BuildingPart : MonoBehaviour
{
    private Vector3 position;
    private Transform tform;
    private Rigidbody rbody;

    // Use this for initialization
    void Start()
    {
        tform = transform;
        rbody = rigidbody;
        position = tform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Gravity turns on once speed passes 0.1 (0.01 squared) and is never turned off again.
        if (rbody.velocity.sqrMagnitude > 0.01f)
        {
            rbody.useGravity = true;
        }
    }
}
