using UnityEngine;

/// <summary>
/// Spawns myPrefab once at start and again when a food object stops touching this spawner, at most
/// once per arming.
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
        Instantiate(myPrefab, gameObject.transform.position + new Vector3(0, 0, 0), Quaternion.identity);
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
        }

    }

    void TimerCount()
    {
        respawnTimer = !respawnTimer;
    }
}
