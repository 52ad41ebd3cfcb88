using UnityEngine;

public class MasterSpawn : MonoBehaviour {

    public int numEnemys;
    // The world colour that ColorItems and ColorPartic take when their worldcolor is set.
    public Color wcolor;

    /// <summary>
    /// Each enemy calls this once at its start, so numEnemys counts them.
    /// </summary>
    public void Chekin()
    {
        numEnemys++;
    }
}
