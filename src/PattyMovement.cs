using UnityEngine;

/// <summary>
/// Keyboard control for testing. Moves along world up and down and turns around local z. Speeds are
/// units and degrees per second, and Up or Left wins when both keys in a pair are held.
/// </summary>
public class PattyMovement : MonoBehaviour
{
    public float moveSpeed = 1.0f;
    public float rotationSpeed = 1.0f;

    // Update is called once per frame
    void Update()
    {
        // Move object up or down with up and down arrow keys
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.position += Vector3.up * moveSpeed * Time.deltaTime;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.position += Vector3.down * moveSpeed * Time.deltaTime;
        }

        // Rotate object clockwise or counterclockwise with left and right arrow keys
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(Vector3.back * rotationSpeed * Time.deltaTime);
        }
    }
}
