using UnityEngine;
using UnityEngine.UI;


public class BonusScene : MonoBehaviour {

    public Text gold;
    int number;
    float secondsCounter = 0;
    float secondsToCount = 0.05f;
    int bonus=100;

    // Use this for initialization
    void Start () {

        
    }
	
	// Update is called once per frame
	void Update () {

        // The counter goes up once every 0.05 s, so it reaches 100 after about five seconds.
        secondsCounter += Time.deltaTime;

        if (secondsCounter >= secondsToCount)
        {
            secondsCounter = 0;
            number++;
        }
        gold.text = number.ToString();

        // Once number reaches the bonus, the text stays on "Termino".
        if (number >= bonus)
        {
            Finished();
        }
    }

    void Finished()
    {
        secondsCounter = 0;
        gold.text = "Termino";
    }
}
