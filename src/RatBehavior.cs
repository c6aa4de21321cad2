/*
 * Runs each rat as a per-frame state machine: patrol randomly chosen objects tagged "waypoint",
 * raycast ahead for food, walk to the food, parent it to the rat, carry it to the object tagged
 * "spawnpoint", drop it there and patrol again. DetectFood sets currentFood, which MoveToFood,
 * PickUpFood and DropFood then share. When the rat is destroyed it releases any food it carries
 * before raising onDestroy, which RatSpawner uses to keep its count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class RatBehavior : MonoBehaviour
{
    public float movementSpeed = 10f;
    public float turnSpeed = 3f;
    public float detectionRange = 3f;
    /// <summary>
    /// This is the arrival radius for waypoints, food and the spawn point alike, so a state changes
    /// as soon as the rat is this close rather than at the exact point.
    /// </summary>
    public float minInteractionDistance = 1f;

    public Transform[] waypoints;
    public Transform spawnPoint;
    public UnityEvent onDestroy;

    private RatState currentState;
    private int currentWaypointIndex;
    private Transform currentFood;
    /// <summary>
    /// This is subtracted from the food position to aim half a unit below it, so food at y = 1.2
    /// gives a target at y = 0.7.
    /// </summary>
    private Vector3 foodOffset = new Vector3(0f, .5f, 0f);
    private Rigidbody rb;
    private bool isCarryingFood;

    private enum RatState
    {
        MovingToWaypoint,
        SearchingForFood,
        MovingToFood,
        CarryingFoodBack,
        ReturningToWaypoint
    }

    private void Awake()
    {
        // Prevent Rocket Cat (tm) phenomenon
        rb = GetComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
    }

    private void Start()
    {
        // Start overwrites any values set in the inspector, and if nothing is tagged "waypoint"
        // the array is empty and indexing it on the first patrol frame throws.
        waypoints = GameObject.FindGameObjectsWithTag("waypoint")
            .Select(obj => obj.transform).ToArray();
        spawnPoint = GameObject.FindWithTag("spawnpoint").transform;
    }

    private void OnDestroy()
    {
        if (currentState == RatState.CarryingFoodBack)
        {
            DropFood();
        }
        onDestroy?.Invoke();
    }

    private void Update()
    {
        // A rat in SearchingForFood matches no case and stands still.
        switch (currentState)
        {
            case RatState.MovingToWaypoint:
                MoveToWaypoint();
                break;

            case RatState.MovingToFood:
                MoveToFood();
                break;

            case RatState.CarryingFoodBack:
                CarryFoodBack();
                break;

            case RatState.ReturningToWaypoint:
                ReturnToWaypoint();
                break;
        }
    }

    private void MoveToWaypoint()
    {
        Vector3 waypointPos = waypoints[currentWaypointIndex].position;

        // Each frame the rat turns a fraction of the remaining angle. At 60 fps with turnSpeed 3
        // the factor is 0.05, so about 5% of the gap closes per frame and the turn eases in.
        transform.rotation = Quaternion.Slerp(transform.rotation,
            Quaternion.LookRotation(waypointPos - transform.position),
            Time.deltaTime * turnSpeed);

        if (DetectFood())
        {
            currentState = RatState.MovingToFood;
        }

        transform.position = Vector3.MoveTowards(transform.position,
            waypointPos, movementSpeed * Time.deltaTime);

        // Check arrival
        if (Vector3.Distance(transform.position, waypointPos)
            <= minInteractionDistance)
        {
            // Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1
            // can come up, including the waypoint just reached.
            currentWaypointIndex = Random.Range(0, waypoints.Length);
        }

        // The check runs again after moving because the ray now starts from the new position, so
        // food that comes into range this frame is caught at once.
        if (DetectFood())
        {
            currentState = RatState.MovingToFood;
        }
    }

    private bool DetectFood()
    {
        // Only the first collider hit counts, so anything in front without a food tag hides food
        // behind it.
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit,
            detectionRange))
        {
            if (hit.collider.CompareTag("Food") ||
                hit.collider.CompareTag("PreparedFood") ||
                hit.collider.CompareTag("SliceableFood"))
            {
                currentFood = hit.collider.transform;
                return true;
            }
        }
        return false;
    }

    private void MoveToFood()
    {
        // Food destroyed or picked up by another rat meanwhile is given up, and patrolling
        // resumes.
        if (currentFood == null || !currentFood.GetComponent<Collider>().enabled)
        {
            currentState = RatState.MovingToWaypoint;
            return;
        }

        Vector3 foodPos = currentFood.position - foodOffset;

        transform.rotation = Quaternion.Slerp(transform.rotation,
            Quaternion.LookRotation(foodPos - transform.position),
            Time.deltaTime * turnSpeed);

        transform.position = Vector3.MoveTowards(transform.position,
            foodPos, movementSpeed * Time.deltaTime);

        if (Vector3.Distance(transform.position, foodPos) <= minInteractionDistance)
        {
            PickUpFood();
            currentState = RatState.CarryingFoodBack;
        }
    }

    private void CarryFoodBack()
    {
        Vector3 spawnPos = spawnPoint.position;

        transform.rotation = Quaternion.Slerp(transform.rotation,
            Quaternion.LookRotation(spawnPos - transform.position),
            Time.deltaTime * turnSpeed);

        transform.position = Vector3.MoveTowards(transform.position,
            spawnPos, movementSpeed * Time.deltaTime);

        if (Vector3.Distance(transform.position, spawnPos)
            <= minInteractionDistance)
        {
            // The food is released at the spawn point and the rat goes straight back to
            // patrolling.
            DropFood();
            currentState = RatState.MovingToWaypoint;
        }
    }

    private void ReturnToWaypoint()
    {
        Vector3 waypointPos = waypoints[currentWaypointIndex].position;

        transform.rotation = Quaternion.Slerp(transform.rotation,
            Quaternion.LookRotation(waypointPos - transform.position),
            Time.deltaTime * turnSpeed);

        transform.position = Vector3.MoveTowards(transform.position,
            waypointPos, movementSpeed * Time.deltaTime);

        if (Vector3.Distance(transform.position, waypointPos)
            <= minInteractionDistance)
        {
            currentState = RatState.SearchingForFood;
        }
    }

    /// <summary>
    /// Parenting makes the food move with the rat, and making it kinematic stops gravity pulling it
    /// off. Disabling its collider hides it from other rats' raycasts and makes their MoveToFood
    /// give up on it.
    /// </summary>
    private void PickUpFood()
    {
        currentFood.transform.SetParent(transform);
        currentFood.transform.localPosition = new Vector3(0f, 1f, 0f);
        currentFood.GetComponent<Rigidbody>().isKinematic = true;
        currentFood.GetComponent<Collider>().enabled = false;
    }

    private void DropFood()
    {
        // Reverses PickUpFood in full, unless the food was destroyed while carried.
        if (currentFood != null)
        {
            currentFood.transform.SetParent(null);
            currentFood.GetComponent<Rigidbody>().isKinematic = false;
            currentFood.GetComponent<Collider>().enabled = true;
        }
        currentFood = null;
    }
}
