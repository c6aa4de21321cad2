/*
 * Activate sprays ketchup particles for a second and plays a squeeze sound through the object's
 * AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SqueezeBottle : MonoBehaviour
{
    [SerializeField]
    public ParticleSystem ketchupParticles;
    [SerializeField]
    private Transform m_nozzlePos;
    [SerializeField]
    private AudioClip bottleSqueeze;

    public void Activate()
    {
        SprayParticles();
        GetComponent<AudioSource>().PlayOneShot(bottleSqueeze);
    }

    private void SprayParticles()
    {
        // If either reference is unset the spray is skipped, but Activate still plays the sound.
        // m_nozzlePos is only checked here and is never used to place the spray.
        if (ketchupParticles == null || m_nozzlePos == null)
        {
            Debug.Log("Set Prefab or Position");
            return;
        }

        ketchupParticles.Play();
        // A new press cancels the earlier press's stop, so the spray lasts a second from the last
        // press.
        StopAllCoroutines();
        StartCoroutine(StopParticlesAfterDelay(1f));
    }

    private IEnumerator StopParticlesAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        ketchupParticles.Stop();
    }
}
