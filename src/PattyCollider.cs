/*
 * Keeps a flag, true at start, for whether this object touches a Grill-tagged object, logging it
 * on grill contact changes and logging every collision enter and exit.
 */
using UnityEngine;

public class PattyCollider : MonoBehaviour
{
    bool isColliding = true;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Grill"))
        {
            isColliding = true;
            Debug.Log(isColliding);
        }
        Debug.Log("Enter");

    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Grill"))
        {
            isColliding = false;
            Debug.Log(isColliding);
        }
        Debug.Log("Exit");
    }




}
