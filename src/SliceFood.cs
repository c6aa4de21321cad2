/*
 * Tracks a food item's preparation stage and spoilage, and splits it in two when a knife blade
 * hits it. Start applies degree: stage 2 schedules spoiling after spoilTime seconds, and any stage
 * of 3 or more also marks the food prepared. A half-second timer gates cutting, and a successful
 * cut spawns two chopped copies and destroys this object's parent.
 */
using UnityEngine;

public class SliceFood : MonoBehaviour
{
    public bool isPrepared;
    public GameObject chopped;
    public MeshFilter tomato;
    public int degree = 1;
    public bool isSpoiled;
    public float spoilTime = 60f;

    float time;
    bool cutTimer = false;

    void Start()
    {
        SetDegree(degree);
    }

    private void SetDegree(int d)
    {
        degree = d;

        switch(degree)
        {
            case 1:
                break;
            case 2:
                Invoke(nameof(SpoilFood), spoilTime);
                break;
            default:
                isPrepared = true;
                Invoke(nameof(SpoilFood), spoilTime);
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("KnifeBlade"))
        {

            // Update adds to time only while cutTimer is false, so once the first half second sets
            // it true it stays true. Only hits in that first half second are ignored.
            if (degree < 3 && cutTimer == true)
            {
                Debug.Log("Hit food");

                if (chopped != null && gameObject.transform.parent != null)
                {
                    Vector3 spawnPosition = transform.position;
                    Vector3 offset1 = new Vector3(.5f, 0f, 0f);
                    Vector3 offset2 = new Vector3(-.5f, 0, 0f);
                    Debug.Log("spawned 1");
                    Instantiate(chopped, spawnPosition + offset1, Quaternion.identity);
                    Debug.Log("spawned 2");
                    Instantiate(chopped, spawnPosition + offset2, Quaternion.identity);
                    cutTimer = false;
                    Destroy(gameObject.transform.parent.gameObject);
                }                
            }
        }
    }

    void Update()
    {
        if (cutTimer == false)
        {
            time += Time.deltaTime;
        }
        if (time >= .5f) 
        { 
            TimerCount();
            time = 0f;
        }
    }


    void TimerCount() 
    { 
        if (cutTimer == false) 
        { 
            cutTimer = true; 
        } 
        else if (cutTimer == true) 
        { 
            cutTimer = false; 
        } 
    }

    private void SpoilFood()
    {
        isSpoiled = true;
        // With the new tag, RatBehavior's food raycast and rathole's default tags no longer match
        // this object.
        gameObject.tag = "SpoiledFood";
        GetComponent<Renderer>().material.color = Color.gray;
    }
}
