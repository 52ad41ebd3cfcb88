/*
 * Rotating pickup that heals the object tagged "Player" by adicHealth up to 100 on contact,
 * updates its health slider and destroys itself after one second.
 */
using UnityEngine;

public class BonusHealt : MonoBehaviour {

    PlayerHealth health;
    public float adicHealth;
    public AudioSource bonusAudio;
    BoxCollider box;
    Transform traplay;
    int efect;
    // Use this for initialization
    void Start () {
        efect = PlayerPrefs.GetInt("Sound", 0);
        health = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        box = GetComponent<BoxCollider>();

    }
	
	// Update is called once per frame
	void Update () {

        //rotador
       transform.Rotate(new Vector3(0, 0, 80) * Time.deltaTime, Space.Self);
    }

    void OnTriggerEnter(Collider coll)
    {
        
       
        if (coll.gameObject.tag=="Player")
        {
            // Disabling the collider keeps the pickup from firing twice before it is destroyed.
            box.enabled = false;
            // Health is raised only when below 100 and then clamped: 90 plus 25 gives 115, which
            // is cut back to 100.
            if (health.m_CurrentHealth <100f)
            health.m_CurrentHealth += adicHealth;
            if (health.m_CurrentHealth > 100f)
                health.m_CurrentHealth = 100f;
            if (efect == 1)
            bonusAudio.Play();
            Destroy(gameObject,1f);
            health.h_Slider.value= health.m_CurrentHealth;
        }
    }
}
