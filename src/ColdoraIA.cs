/*
 * Pickup that drifts back and forth along world z within about one unit of its start. When the
 * player touches it, it plays an optional sound, removes itself after a second and decrements the
 * camera's MasterSpawn enemy count.
 */
using UnityEngine;

public class ColdoraIA : MonoBehaviour {

    public AudioSource bonusAudio;
    BoxCollider box;
    int efect;

    MasterSpawn spawn;
    string estado;
    Vector3 posini;

    // Use this for initialization
    void Start () {

        posini = transform.position;
        estado = "Up";

        efect = PlayerPrefs.GetInt("Sound", 0);
        box = GetComponent<BoxCollider>();

        spawn = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MasterSpawn>();
        // Chekin is called on the MasterSpawn as soon as this object starts.
        spawn.Chekin();
    }
	
	// Update is called once per frame
	void Update () {
        // "Up" moves toward lower z until more than 1 below the start, then "Down" moves back
        // until more than 1 above it.
        if (estado=="Up")
        {
            transform.Translate(Vector3.back * Time.deltaTime * 1f, Space.World);
            if (transform.position.z < posini.z-1f)
            {
                estado = "Down";
            }
        }

        if (estado == "Down")
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 1f, Space.World);
            if (transform.position.z >posini.z+1f)
            {
                estado = "Up";
            }
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        print(@"collicion");

        if (coll.gameObject.tag == "Player")
        {
            box.enabled = false;
            if (efect == 1)
                bonusAudio.Play();
            Destroy(gameObject, 1f);
            spawn.numEnemys--;
        }
    }
}
