/*
 * A memory-matching game: Start shuffles the card positions and loads the saved sound and
 * difficulty settings, then Update runs a state machine keyed by the estado string. A click,
 * recorded into seleccion by PushSelect, opens the first and then the second card; each shows an
 * enlarged sprite for timopen seconds through DestCart and Maketime before evaluar compares the
 * two cards' tags. A match disables both colliders and counts a pair. Once pairs reach half the
 * card count, the win sound plays and, five seconds later, LoadNext either reloads the scene or
 * advances to the next one, depending on relo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Playing : MonoBehaviour {

    public string estado;
    public GameObject[] naipe;
    public GameObject tempo;
    public GameObject acerc;
    public GameObject seleccion;
    public GameObject imagsound;
    public bool relo;
    public bool soni;
    private Sprite zoon;
    private int azar;
    private int pares;
    private GameObject carta1;
    private GameObject carta2;
    private string tag1;
    private string tag2;
    private float contsec;
    public AudioClip parsound;
    public AudioClip winsound;
    private AudioSource tomAudio;
    private float timopen = 2.0f;

    // Use this for initialization
    void Start() {
        // Each card swaps positions with a randomly chosen card, using tempo's transform as the
        // temporary holder; when azar equals i, that card stays where it is.
        for (int i = 0; i < naipe.Length; i++) {
            azar = Random.Range(0, naipe.Length);
            tempo.transform.position = naipe[i].transform.position;
            naipe[i].transform.position = naipe[azar].transform.position;
            naipe[azar].transform.position = tempo.transform.position;

        }
        // A missing key defaults to 1, so sound starts on; any value other than 0 or 1 leaves soni
        // false and the toggle unchanged.
        int sound = PlayerPrefs.GetInt("Sound", 1);
        tomAudio = GetComponent<AudioSource>();
        estado = "push1";
        if (sound == 1) {
            imagsound.GetComponent<Toggle>().isOn = true;
            tomAudio.enabled = true;
            soni = true;
        }
        if (sound == 0) {
            tomAudio.enabled = false;
            soni = false;
            imagsound.GetComponent<Toggle>().isOn = false;
        }

        // Difficulty 1, 2 or 3 gives a preview of 2, 1 or 0.5 seconds; any other value keeps the
        // field default of 2.
        int difi = PlayerPrefs.GetInt("Difi", 1);
        if (difi == 1) {
            timopen = 2.0f;
        }
        if (difi == 2) {
            timopen = 1.0f;
        }
        if (difi == 3) {
            timopen = 0.5f;
        }


    }

    // Update is called once per frame
    void Update() {

        switch (estado) {
            case "push1":
                if (seleccion && Input.GetKeyDown(KeyCode.Mouse0) && estado == "push1") {
                    estado = "seleccion1";
                }
                break;

            case "push2":
                // The seleccion != carta1 check stops the same card from counting as both picks.
                if (seleccion && Input.GetKeyDown(KeyCode.Mouse0) && estado == "push2" && seleccion != carta1) {
                    estado = "seleccion2";
                }
                break;
            case "seleccion1":
                carta1 = seleccion;
                tag1 = seleccion.tag;
                // Raising sortingOrder from 7 to 8 keeps the card shown face up; a mismatch in
                // evaluar lowers it back to 7.
                carta1.GetComponentInChildren<SpriteRenderer>().sortingOrder = 8;
                estado = "abre1";
                break;
            case "seleccion2":
                carta2 = seleccion;
                tag2 = seleccion.tag;
                carta2.GetComponentInChildren<SpriteRenderer>().sortingOrder = 8;
                estado = "abre2";
                break;
            case "abre1":
                DestCart();
                // Clearing seleccion means an old click cannot satisfy the next push state, so a
                // new OnMouseDown must set it again.
                seleccion = null;
                estado = "cierra1";
                break;
            case "cierra1":
                Maketime(timopen);
                break;

            case "abre2":
                DestCart();
                seleccion = null;
                estado = "cierra2";
                break;
            case "cierra2":
                Maketime(timopen);
                break;
            case "evaluar":
                if (tag1 == tag2) {
                    tomAudio.PlayOneShot(parsound, 0.5f);
                    carta1.GetComponentInChildren<BoxCollider2D>().enabled = false;
                    carta2.GetComponentInChildren<BoxCollider2D>().enabled = false;
                    pares++;
                    carta1 = null;
                    carta2 = null;
                    tag1 = null;
                    tag2 = null;
                    estado = "push1";
                }
                else {
                    carta1.GetComponentInChildren<SpriteRenderer>().sortingOrder = 7;
                    carta2.GetComponentInChildren<SpriteRenderer>().sortingOrder = 7;
                    estado = "push1";
                }
                break;
            case "fin":
                Maketime(5.0f);
                break;
        }
        // With 12 cards, pares reaching 6 ends the game; the estado check stops the win sound from
        // replaying every frame.
        if (pares == naipe.Length / 2 && estado != "fin") {
            tomAudio.PlayOneShot(winsound, 0.5f);
            print(" FELICIDADES  ");
            estado = "fin";
        }



    }
    public void DestCart() {
        zoon = seleccion.GetComponentInChildren<SpriteRenderer>().sprite;
        acerc.GetComponent<Image>().sprite = zoon;
        acerc.GetComponent<Image>().enabled = true;
    }
    /// <summary>
    /// contsec adds up frame time across calls and is shared by every timed state. When it passes
    /// lim, the preview is hidden, the counter resets, and the state moves from cierra1 to push2,
    /// from cierra2 to evaluar, or from fin to scene loading.
    /// </summary>
    public void Maketime(float lim) {
        contsec += Time.deltaTime;
        if (contsec > lim) {
            acerc.GetComponent<Image>().enabled = false;
            contsec = 0;

            if (estado == "cierra1") {
                estado = "push2";
            }
            if (estado == "cierra2") {
                estado = "evaluar";
            }
            if (estado == "fin") {

                LoadNext();
            }

        }



    }
    public void LoadNext() {
        Scene es = SceneManager.GetActiveScene();
        int level = PlayerPrefs.GetInt("Level", 1);

        // Stores the highest build index reached; for example, finishing scene 3 raises a stored 2
        // to 4.
        if (es.buildIndex + 1 > level) {
            PlayerPrefs.SetInt("Level", es.buildIndex + 1);
        }
        if (relo) {
            SceneManager.LoadScene(es.buildIndex);
        }
        else if (!relo) {
            SceneManager.LoadScene(es.buildIndex + 1);
        }
    }
    public void Rel() {
        if (relo) {
            relo = false;
        }
        else if (!relo) {
            relo = true;
        }
        print(relo);
    }
    public void Son() {
        if (soni) {
            soni = false;
            tomAudio.enabled = false;
            imagsound.GetComponent<Toggle>().isOn = false;
        }
        else if (!soni) {
            soni = true;
            tomAudio.enabled = true;
            imagsound.GetComponent<Toggle>().isOn = true;
        }


    }
}
