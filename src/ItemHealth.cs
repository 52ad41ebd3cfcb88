/*
 * Tracks health from 100 and destroys the object once damage reaches zero.
 */
using UnityEngine;

public class ItemHealth : MonoBehaviour {

    float m_CurrentHealth = 100f;

    public void TakeDamage(float amount)
    {
        m_CurrentHealth -= amount;
        if (m_CurrentHealth <= 0f)
            Destroy(gameObject);
    }
}
