/*
 * Rotating pickup that, when the player touches it, raises the player's TankShoot fire rate by
 * adicFire, caps it at 5 and shows the result on the fire-rate slider.
 */
using UnityEngine;

public class BonusFireRate : MonoBehaviour {

    TankShoot fireRate;
    public float adicFire;
    public AudioSource bonusAudio;
    BoxCollider box;
    int efect;

    // Use this for initialization
    void Start () {
        efect = PlayerPrefs.GetInt("Sound", 0);
        fireRate = GameObject.FindGameObjectWithTag("Player").GetComponent<TankShoot>();
        box = GetComponent<BoxCollider>();

    }
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 0, 80) * Time.deltaTime, Space.Self);
    }

    void OnTriggerEnter(Collider coll)
    {
        
       
        if (coll.gameObject.tag == "Player")
        {
            box.enabled = false;
            // The rate is added to only while below 5, then clamped; 4.5 plus 1 gives 5.5, which
            // is cut to 5.
            if (fireRate.m_FireRate < 5f)
            fireRate.m_FireRate += adicFire;
            if (fireRate.m_FireRate > 5f)
                fireRate. m_FireRate = 5f;
            if (efect == 1)
            bonusAudio.Play();
            Destroy(gameObject, 1f);
            fireRate.f_Slider.value = fireRate.m_FireRate;
        }
    }
}
