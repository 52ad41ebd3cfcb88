/*
 * Paints six tank parts with the single color colchan, setting both each material's base color and
 * its emission color. Start applies it once; Cheng is public, so changing colchan and calling it
 * again repaints every part.
 */
using UnityEngine;

public class ChangeColorsTron : MonoBehaviour {

    public GameObject oruga1;
    public GameObject oruga2;
    public GameObject cuerpo;
    public GameObject torret;
    public GameObject canon;
    public GameObject ruedas;

    Renderer oruga1R;
    Renderer oruga2R;
    Renderer cuerpoR;
    Renderer torretR;
    Renderer canonR;
    Renderer ruedasR;

    Material oruga1M;
    Material oruga2M;
    Material cuerpoM;
    Material torretM;
    Material canonM;
    Material ruedasM;


    public Color colchan;


    // Use this for initialization
    void Start()
    {
        Cheng();
    }

    public void Cheng()
    {
        oruga1R = oruga1.GetComponent<Renderer>();
        oruga2R = oruga2.GetComponent<Renderer>();
        cuerpoR = cuerpo.GetComponent<Renderer>();
        torretR = torret.GetComponent<Renderer>();
        canonR = canon.GetComponent<Renderer>();
        ruedasR = ruedas.GetComponent<Renderer>();
        // Reading Renderer.material gives each renderer its own material instance, so these
        // changes touch only these parts and not other objects using the same material asset.
        oruga1M = oruga1.GetComponent<Renderer>().material;
        oruga2M = oruga2.GetComponent<Renderer>().material;
        cuerpoM = cuerpo.GetComponent<Renderer>().material;
        torretM = torret.GetComponent<Renderer>().material;
        canonM = canon.GetComponent<Renderer>().material;
        ruedasM = ruedas.GetComponent<Renderer>().material;

        oruga1R.material.color = colchan;
        oruga2R.material.color = colchan;
        cuerpoR.material.color = colchan;
        torretR.material.color = colchan;
        canonR.material.color = colchan;
        ruedasR.material.color = colchan;

        // The emission color gets the same value as the base color, so the lit and glowing tints
        // of each part match.
        oruga1M.SetColor("_EmissionColor", colchan);
        oruga2M.SetColor("_EmissionColor", colchan);
        cuerpoM.SetColor("_EmissionColor", colchan);
        torretM.SetColor("_EmissionColor", colchan);
        canonM.SetColor("_EmissionColor", colchan);
        ruedasM.SetColor("_EmissionColor", colchan);
    }
}
