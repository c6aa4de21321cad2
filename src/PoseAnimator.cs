/*
 * Moves the object around a loop of three pose objects: it glides from the current pose to the
 * next over moveTime seconds, waits pauseTime seconds, then advances and repeats, with pose 3
 * leading back to pose 1.
 */
using UnityEngine;

public class PoseAnimator : MonoBehaviour
{
    public GameObject pose1;
    public GameObject pose2;
    public GameObject pose3;
    public float moveTime = 1.0f;
    public float pauseTime = 1.0f;

    private int currentPose = 1;
    private bool isMoving;
    private float timer;

     void Start()
    {
        SetPose(1);
        isMoving = true;
    }

     void Update()
    {
        if (isMoving)
        {
            timer += Time.deltaTime;
            float t = Mathf.Clamp01(timer / moveTime);
            // currentPose % 3 + 1 gives the next pose, so 1 goes to 2, 2 to 3 and 3 wraps to 1; t
            // is clamped so the last frame lands exactly on the target.
            Vector3 newPos = Vector3.Lerp(GetPose(currentPose).transform.position, GetPose(currentPose % 3 + 1).transform.position, t);
            transform.position = newPos;

            if (timer >= moveTime)
            {
                isMoving = false;
                timer = 0.0f;
                // Clearing isMoving stops Update from scheduling again, so MoveToNextPose is
                // invoked once per leg; Invoke finds it by name, so the string must match the
                // method name.
                Invoke("MoveToNextPose", pauseTime);
            }
        }
    }

    void SetPose(int poseNumber)
    {
        currentPose = poseNumber;
        transform.position = GetPose(poseNumber).transform.position;
    }

    void MoveToNextPose()
    {
        if (currentPose < 3)
        {
            isMoving = true;
            SetPose(currentPose + 1);
        }
        else
        {
            isMoving = true;
            SetPose(1);
        }
    }

    GameObject GetPose(int poseNumber)
    {
        switch (poseNumber)
        {
            case 1:
                return pose1;
            case 2:
                return pose2;
            case 3:
                return pose3;
            default:
                return null;
        }
    }
}
