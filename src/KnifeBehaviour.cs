/*
 * Keeps the knife pinned in place until it is grabbed, and destroys any Rat-tagged object it
 * collides with.
 */
using UnityEngine;

public class KnifeBehaviour : MonoBehaviour
{
    // Freeze Rotation
    bool isFrozen = true;
    public bool isGrabbed;

    private Rigidbody knife_Rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        knife_Rigidbody = GetComponent<Rigidbody>();

    }

    // Update is called once per frame
    void Update()
    {
        if (isFrozen)
        {
            knife_Rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        }

        if (isFrozen==false)
        {
            knife_Rigidbody.constraints = RigidbodyConstraints.None;
        }

        // Once isGrabbed is set from outside, isFrozen turns false for good; the constraints are
        // lifted on the next frame because the checks above already ran this frame.
        if (isGrabbed)
        {
            isFrozen = false;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Rat"))
        {
            Destroy(collision.gameObject);
        }




    }
}
