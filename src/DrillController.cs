/*
 * Runs a drill that grabs a Food-tagged object found by a short ray, holds it on m_targetOrigin,
 * and spins it with a looping sound while Activate is in effect; Deactivate stops the spin and
 * hands the object back to physics.
 */
using UnityEngine;
public class DrillController : MonoBehaviour
{
    [SerializeField] private GameObject m_topPos;
    [SerializeField] private GameObject m_targetOrigin;
    public GameObject targetObj;
    private float rayDistance = 0.3f;
    private bool rotateEnable = false;
    private AudioSource audio;

    void Start()
    {
        audio = GetComponent<AudioSource>();
    }
    void RotateObj()
    {
        rotateEnable = true;
    }

    void ReleaseTarget()
    {
        rotateEnable = false;
        // A held target is handed back to physics and unparented before the reference is cleared.
        if (targetObj != null)
        {
            targetObj.GetComponent<Rigidbody>().isKinematic = false;
            targetObj.transform.parent=null;
            targetObj = null;
        }
    }

    /// <summary>
    /// Activate and Deactivate only flip rotateEnable or release the target; Update does the
    /// grabbing, spinning and audio.
    /// </summary>
    public void Activate()
    {
        RotateObj();
    }

    public void Deactivate()
    {
        ReleaseTarget();
    }

    void Update()
    {
        // Looks for a target only while the drill is empty, using a 0.3-unit ray along the
        // forward of m_topPos. Only "Food" tagged objects are taken.
        if (targetObj == null)
        {
            Vector3 rayStart = m_topPos.transform.position;
            Ray ray = new Ray(rayStart, m_topPos.transform.forward);
            Debug.DrawRay(rayStart, m_topPos.transform.forward * rayDistance, Color.red);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, rayDistance))
            {
                if (hit.collider.tag == "Food")
                {
                    targetObj = hit.collider.gameObject;
                    // The grabbed object is made kinematic and parented to m_targetOrigin, so it
                    // follows that transform's rotation instead of being moved by physics; it must
                    // carry a Rigidbody.
                    targetObj.GetComponent<Rigidbody>().isKinematic=true;
                    targetObj.transform.parent=m_targetOrigin.transform;
                    targetObj.transform.position = m_targetOrigin.transform.position;
                }
            }
        }

        if (rotateEnable)
        {
            // Rotates m_targetOrigin 800 degrees per second around its local z axis, scaled by
            // Time.deltaTime so the speed does not depend on frame rate.
            m_targetOrigin.transform.Rotate(new Vector3(0, 0, 800) * Time.deltaTime);
            if (!audio.isPlaying)
            {
                audio.loop = true;
                audio.Play();
            }
        }
        else
        {
            audio.loop = false;
            audio.Stop();
        }
    }
}
