/*
 * Clears objects that fall into this trigger: a collider tagged SliceableFood, PreparedFood, Food,
 * SpoiledFood, Knife, Spatula or Rat is logged and its GameObject destroyed; other tags pass
 * through untouched.
 */
using UnityEngine;

public class KillPlane : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SliceableFood")
        {
            Debug.Log("Triggered by SliceableFood");
            // The two-second delay leaves the object in the scene for two seconds after it enters
            // the trigger.
            Destroy(other.gameObject, 2);
        }
        if (other.tag == "PreparedFood")
        {
            Debug.Log("Triggered by PreparedFood");
            Destroy(other.gameObject, 2);
        }
        if (other.tag == "Food")
        {
            Debug.Log("Triggered by Food");
            Destroy(other.gameObject, 2);
        }
        if (other.tag == "SpoiledFood")
        {
            Debug.Log("Triggered by SpoiledFood");
            Destroy(other.gameObject, 2);
        }
        if (other.tag == "Knife")
        {
            Debug.Log("Triggered by Knife");
            Destroy(other.gameObject, 2);
        }
        if (other.tag == "Spatula")
        {
            Debug.Log("Triggered by Spatula");
            Destroy(other.gameObject, 2);
        }
        if (other.tag == "Rat")
        {
            Debug.Log("Triggered by Rat");
            Destroy(other.gameObject, 2);
        }





    }
}
