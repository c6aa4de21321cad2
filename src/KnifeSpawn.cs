/*
 * Keeps a knife on this stand: one is spawned at start, and another when a Knife-tagged collider
 * leaves the trigger while the spawner is armed.
 */
using UnityEngine;

public class KnifeSpawn : MonoBehaviour
{
    public GameObject myKnifePrefab;
    private float timeKnife = 0;
    private bool respawnTimerKnife = false;


    private void OnTriggerExit(Collider other)
    {
        Debug.Log("spawn ready");
        if (other.gameObject.CompareTag("Knife") && respawnTimerKnife == true)
        {
            Instantiate(myKnifePrefab, gameObject.transform.position, Quaternion.identity);

            respawnTimerKnife = false;
        }
    }

    void Start()
    {
        Instantiate(myKnifePrefab, gameObject.transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs only while disarmed, so the spawner arms 0.5 seconds after each spawn and
        // stays armed until a knife exits or a refill disarms it.
        if (respawnTimerKnife == false)
        {
            timeKnife += Time.deltaTime;
        }

        if (timeKnife >= 0.5f)
        {

            TimerCount();
            timeKnife = 0;
            // A knife taken while disarmed left no exit to spawn from, so an empty stand is
            // refilled.
            Bounds stand = GetComponent<Collider>().bounds;
            // Checked only at the moment of arming: if no Knife-tagged collider overlaps the
            // stand's bounds, a knife is spawned and the spawner disarms again.
            if (!System.Array.Exists(Physics.OverlapBox(stand.center, stand.extents, transform.rotation),
                c => c.CompareTag("Knife")))
            {
                Instantiate(myKnifePrefab, gameObject.transform.position, Quaternion.identity);
                respawnTimerKnife = false;
            }
        }

    }

    void TimerCount()
    {
        respawnTimerKnife = !respawnTimerKnife;
    }
}
