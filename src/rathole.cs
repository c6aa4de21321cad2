/*
 * Destroys any object that enters this trigger with one of three configurable food tags, after
 * destroyTimer seconds.
 */
using UnityEngine;

public class rathole : MonoBehaviour
{
    public string foodTag = "Food";
    public string preparedFoodTag = "PreparedFood";
    public string sliceableFoodTag = "SliceableFood";
    public float destroyTimer = .5f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(foodTag) || other.CompareTag(preparedFoodTag)
            || other.CompareTag(sliceableFoodTag))
        {
            // Carried food has its collider disabled, so it triggers nothing here until it is
            // dropped.
            Destroy(other.gameObject, destroyTimer);
        }
    }
}
