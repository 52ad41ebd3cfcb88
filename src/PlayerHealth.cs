using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {

    // Starts full; BonusHealt keeps it at 100 at most.
    public float m_CurrentHealth = 100f;
    public Slider h_Slider;

    public void TakeDamage(float amount)
    {
        m_CurrentHealth -= amount;
        h_Slider.value = m_CurrentHealth;
        // With no health left the tank is destroyed.
        if (m_CurrentHealth <= 0f)
            Destroy(gameObject);
    }
}
