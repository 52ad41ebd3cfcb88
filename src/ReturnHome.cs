/*
 * Plays a sound when the scene starts and loads the Home scene on Escape or through the public
 * ReturnH.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnHome : MonoBehaviour {

    public AudioSource tomAudio;
    int efect;
	// Use this for initialization
	void Start () {
        // The default here is 1, so sound plays when no preference was saved.
        efect = PlayerPrefs.GetInt("Sound", 1);

        if (efect == 1)
            tomAudio.Play();
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("ZTANK/Scenes/Home");
        }
	}

    public void ReturnH()
    {
        SceneManager.LoadScene("ZTANK/Scenes/Home");
    }
}
