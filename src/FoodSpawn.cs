using UnityEngine;

/// <summary>
/// Spawns myPrefab once at start and again when a food object stops touching this spawner, at most
/// once per arming, or on arming when no food is left on it.
/// </summary>
public class FoodSpawn : MonoBehaviour
{
    public GameObject myPrefab;
    private float time = 0;
    private bool respawnTimer = false;


    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.CompareTag("SliceableFood") && respawnTimer == true)
        {
            Instantiate(myPrefab, gameObject.transform.position, Quaternion.identity);

            respawnTimer = false;
        }

        else if (other.gameObject.CompareTag("Food") && respawnTimer == true)
        {
            Instantiate(myPrefab, gameObject.transform.position, Quaternion.identity);

            respawnTimer = false;
        }

        else if (other.gameObject.CompareTag("PreparedFood") && respawnTimer == true)
        {
            Instantiate(myPrefab, gameObject.transform.position, Quaternion.identity);
            respawnTimer = false;
        }

    }

    void Start()
    {
        Instantiate(myPrefab, gameObject.transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        // Time only builds up while disarmed. After 0.5 s TimerCount arms the spawner, and it
        // stays armed until a spawn disarms it. With time frozen, the toggle cannot flip it back.
        if (respawnTimer == false)
        {
            time += Time.deltaTime;
        }

        if (time >= 0.5f)
        {

            TimerCount();
            time = 0;
            // Food taken while disarmed left no exit to spawn from.
            Bounds station = GetComponent<Collider>().bounds;
            if (!System.Array.Exists(Physics.OverlapBox(station.center, station.extents, transform.rotation),
                c => c.CompareTag("SliceableFood") || c.CompareTag("Food") || c.CompareTag("PreparedFood")))
            {
                Instantiate(myPrefab, gameObject.transform.position, Quaternion.identity);
                respawnTimer = false;
            }
        }

    }

    void TimerCount()
    {
        respawnTimer = !respawnTimer;
    }
}
