/*
 * Each card forwards its clicks to the Playing component on the MainCamera, setting seleccion only
 * while a pick is awaited.
 */
using UnityEngine;

public class PushSelect : MonoBehaviour {
    public GameObject card;

    private Playing playing;

    // Use this for initialization
    void Awake () {

        playing = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Playing>();

    }
    void Start () {
	
	}

    void OnMouseDown() {
        if (playing.estado == "push1" || playing.estado == "push2") {
            playing.seleccion = card;
        }
    }
}
