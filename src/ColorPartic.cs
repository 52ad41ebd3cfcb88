/*
 * Sets the "_TintColor" of each item's material to colchan when it starts, taking the color from
 * the camera's MasterSpawn.wcolor when worldcolor is set.
 */
using UnityEngine;

public class ColorPartic : MonoBehaviour {

    public Color colchan;
    public bool worldcolor;
    public GameObject[] items;

    Renderer[] renitems;
    Material[] matitems;

    MasterSpawn spawn;


    // Use this for initialization
    void Start () {

        renitems = new Renderer[items.Length];
        matitems = new Material[items.Length];
        if (worldcolor)
        {
            spawn = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MasterSpawn>();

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

            // Each item needs a Renderer; the tint goes on its own material instance.
            matitems[u].SetColor("_TintColor", colchan);
        }
    }
}
