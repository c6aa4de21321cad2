using UnityEngine;

public class BulletController : MonoBehaviour
{
    [SerializeField] private float m_bulletSpeed = 27.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in units per second along the bullet's own forward axis, independent of frame
        // rate.
        transform.position += transform.forward * m_bulletSpeed * Time.deltaTime;
    }
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Hit: " + collision.gameObject.name);

        if (collision.gameObject.tag == "Rat")
        {
            Destroy(collision.gameObject);
        }
        
        // The bullet is destroyed on any collision, not only with rats.
        Destroy(gameObject);
    }

}
