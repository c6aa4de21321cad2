using UnityEngine;

public class SpatulaSpawn : MonoBehaviour
{
    public GameObject mySpatulaPrefab;
    float timeSpatula;
    bool respawnTimerSpatula = false;

    private void OnTriggerExit(Collider other)
    {
        Debug.Log("spawn ready");
        if(other.gameObject.CompareTag("Spatula"))
        {
            // A new spatula appears when one leaves the stand while the half-second window is open,
            // or when the window opens on an empty stand.
            if (respawnTimerSpatula == true) 
            {
                Instantiate(mySpatulaPrefab, gameObject.transform.position, Quaternion.Euler(0, 0, -90));
                // Closing the flag makes a leaving spatula spawn at most one replacement per
                // window.
                respawnTimerSpatula = false;
            }
        }
    }

    void Start()
    {
        // A spatula is placed on the stand at start, so there is one to grab before any respawn.
        Instantiate(mySpatulaPrefab, gameObject.transform.position, Quaternion.Euler(0, 0, -90));
    }

    void Update()
    {
        // Same gate as SliceFood: after opening, counting stops and the flag stays open until a
        // spawn closes it.
        if (respawnTimerSpatula == false)
        {
            timeSpatula += Time.deltaTime;
        }
        if (timeSpatula >= .5f)
        {
            TimerCount();
            timeSpatula = 0f;
            // A spatula taken while the window was shut left no exit to spawn from.
            Bounds stand = GetComponent<Collider>().bounds;
            if (!System.Array.Exists(Physics.OverlapBox(stand.center, stand.extents, transform.rotation),
                c => c.CompareTag("Spatula")))
            {
                Instantiate(mySpatulaPrefab, gameObject.transform.position, Quaternion.Euler(0, 0, -90));
                respawnTimerSpatula = false;
            }
        }
    }

    void TimerCount()
    {
        if (respawnTimerSpatula == false)
        {
            respawnTimerSpatula = true;
        }
        else if (respawnTimerSpatula == true)
        {
            respawnTimerSpatula = false;
        }
    }
}
