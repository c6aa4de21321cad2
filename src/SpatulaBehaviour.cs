/*
 * Holds the spatula's Rigidbody fully frozen until isGrabbed is set, then releases all constraints
 * for good, since nothing sets isFrozen back to true.
 */
using UnityEngine;

public class SpatulaBehaviour : MonoBehaviour
{
    bool isFrozen = true;
    public bool isGrabbed = false;
    Rigidbody spatula_Rigidbody;

    void Start()
    {
        spatula_Rigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (isFrozen == true)
        {
            spatula_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            spatula_Rigidbody.constraints = RigidbodyConstraints.None;
        }

        if (isGrabbed == true)
        {
            isFrozen = false;
        }
    }
}
