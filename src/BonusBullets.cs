/*
 * Rotating pickup: when the object tagged "Player" enters its trigger, it adds adicBullet to that
 * player's TankShoot ammo, refreshes the ammo text, may play a sound and removes itself a second
 * later.
 */
using UnityEngine;

public class BonusBullets : MonoBehaviour {

    TankShoot bullets;
    public int adicBullet;
    public AudioSource bonusAudio;
    BoxCollider box;
    int efect;

    // Use this for initialization
    void Start () {

        // Sound plays only when the stored value is 1; with no saved value the default 0 keeps it
        // silent.
        efect = PlayerPrefs.GetInt("Sound", 0);

        bullets = GameObject.FindGameObjectWithTag("Player").GetComponent<TankShoot>();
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
            // Turning the collider off first stops the pickup from triggering again during the
            // one-second delay.
            box.enabled = false;
            bullets.numBullets += adicBullet;
            bullets.textBullets.text = bullets.numBullets.ToString();
            if (efect == 1)
            bonusAudio.Play();
            Destroy(gameObject,1f);
        }
    }
}
