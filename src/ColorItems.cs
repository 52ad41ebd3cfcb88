/*
 * Applies one color to every object in items as both material and emission color; when worldcolor
 * is set, the color comes from the camera's MasterSpawn.wcolor.
 */
using UnityEngine;

public class ColorItems : MonoBehaviour {

    public Color colchan;
    public bool worldcolor;

    public GameObject[] items;

    Renderer[] renitems;
    Material[] matitems;
    MasterSpawn spawn;


    // Use this for initialization
    void Start () {

        // Arrays are created here, so Cheng only works once Start has run.
        renitems = new Renderer[items.Length];
        matitems = new Material[items.Length];
        if (worldcolor)
        {
            spawn = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MasterSpawn>();

            // This replaces whatever colchan was set in the Inspector.
            colchan = spawn.wcolor;
        }

        Cheng();
    }

    public void Cheng()
    {
        for (int u = 0; u < items.Length; u++)
        {
            renitems[u] = items[u].GetComponent<Renderer>();
            matitems[u] = items[u].GetComponent<Renderer>().material;

            renitems[u].material.color = colchan;
            matitems[u].SetColor("_EmissionColor", colchan);
        }
    }
}
