/*
 * Projectile that destroys itself after maxLifeTime unless a trigger contact comes first. On
 * contact it gathers every collider on tankMask within explosionRadius, pushes each one that has a
 * Rigidbody away from the blast and applies distance-scaled damage to any PlayerHealth or
 * ItemHealth on it. It then detaches and plays its explosion particles, which are removed after
 * their duration, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Fireshoot : MonoBehaviour
{
    public LayerMask tankMask;
    public ParticleSystem explosionParticles;
    public AudioSource explosionAudio;
    public float maxDamage = 100f;
    public float explosionForce = 1000f;
    public float maxLifeTime = 2f;
    public float explosionRadius = 5f;

    int efect;

    // Use this for initialization
    void Start()
    {

        efect = PlayerPrefs.GetInt("Sound", 0);
        Destroy(gameObject, maxLifeTime);

    }

    private void OnTriggerEnter(Collider other)
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius, tankMask);

        for (int i = 0; i < colliders.Length; i++)
        {
            Rigidbody targetRigidbody = colliders[i].GetComponent<Rigidbody>();

            // Colliders without a Rigidbody get neither force nor damage.
            if (!targetRigidbody)
                continue;

            targetRigidbody.AddExplosionForce(explosionForce, transform.position, explosionRadius);

            PlayerHealth targetHealth = targetRigidbody.GetComponent<PlayerHealth>();
            ItemHealth itemHealth = targetRigidbody.GetComponent<ItemHealth>();

            if (targetHealth)
            {
                float damage = CalculateDamage(targetRigidbody.position);

                targetHealth.TakeDamage(damage);
            }

            if (itemHealth)
            {
                float damage = CalculateDamage(targetRigidbody.position);

                itemHealth.TakeDamage(damage);
            }
        }
        // Unparenting keeps the particles alive after the shell is destroyed below.
        explosionParticles.transform.parent = null;
        explosionParticles.Play();
        if (efect == 1)
        {
            explosionAudio.Play();
        }
        ParticleSystem.MainModule mainModule = explosionParticles.main;
        Destroy(explosionParticles.gameObject, mainModule.duration);
        Destroy(gameObject);
        
    }


    private float CalculateDamage(Vector3 targetPosition)
    {
        Vector3 explosionToTarget = targetPosition - transform.position;
        float explosionDistance = explosionToTarget.magnitude;
        // Damage falls off linearly: with radius 5 and max 100, a target 2 units away takes
        // (5-2)/5*100 = 60; at or past 5 units it is clamped to 0.
        float relativeDistance = (explosionRadius - explosionDistance) / explosionRadius;
        float damage = relativeDistance * maxDamage;

        damage = Mathf.Max(0f, damage);

        return damage;
    }
}
