/*
 * Spawns a rat prefab at spawnPoint every spawnInterval seconds while fewer than maxRats exist. It
 * counts up on each spawn and counts down through each rat's onDestroy event.
 */
using UnityEngine;

public class RatSpawner : MonoBehaviour
{
    public GameObject ratPrefab;
    public Transform spawnPoint;
    public float spawnInterval = 5f;
    public int maxRats = 5;

    private float timer;
    private int ratCount;

    private void Update()
    {
        // The timer keeps running while at the cap, so if a rat dies after the timer has passed
        // spawnInterval, the next rat appears at once.
        timer += Time.deltaTime;

        if (ratCount < maxRats && timer >= spawnInterval)
        {
            SpawnRat();
            timer = 0f;
        }
    }

    private void SpawnRat()
    {
        GameObject ratInstance = Instantiate(ratPrefab, spawnPoint.position,
            Quaternion.identity);
        RatBehavior ratBehaviorScript = ratInstance.GetComponent<RatBehavior>();
        ratBehaviorScript.onDestroy.AddListener(OnRatDestroyed);
        ratCount++;
    }

    private void OnRatDestroyed()
    {
        ratCount--;
    }
}
