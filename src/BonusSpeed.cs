/*
 * Rotating pickup that adds adicSpeed to the player's TankMove speed, makes turn speed equal the
 * new speed, caps both at 60 and shows the speed on its slider.
 */
using UnityEngine;

public class BonusSpeed : MonoBehaviour {

    TankMove speed;
    public float adicSpeed;
    public AudioSource bonusAudio;
    BoxCollider box;
    int efect;

    // Use this for initialization
    void Start () {
        efect = PlayerPrefs.GetInt("Sound", 0);
        speed = GameObject.FindGameObjectWithTag("Player").GetComponent<TankMove>();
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
            // Both branches copy m_Speed into m_TurnSpeed, so after a pickup the two match; 55
            // plus 10 gives 65, then 60 for both.
            if (speed.m_Speed < 60f)
            {
                speed.m_Speed += adicSpeed;
                speed.m_TurnSpeed = speed.m_Speed;
            }
            if (speed.m_Speed > 60f)
            {
                speed.m_Speed = 60f;
                speed.m_TurnSpeed = speed.m_Speed;
            }
            if (efect == 1)
            bonusAudio.Play();
            // The one-second delay leaves the object in place while the bonus sound plays.
            Destroy(gameObject, 1f);
            speed.s_Slider.value = speed.m_Speed;
        }
    }
}
