/*
 * Tilts the cannon around its local x axis: Update reads the "Vertical Canon" axis and each
 * FixedUpdate steps the angle.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RotCanon : MonoBehaviour {

    float girocanon;
    int turn;
    public float turnSpeed = 180f;

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        girocanon = CrossPlatformInputManager.GetAxis("Vertical Canon");
        
    }

    private void FixedUpdate()
    {
        Turn();
    }

    private void Turn()
    {
        // Each physics step moves turn by one degree, kept between -30 and 0; positive input steps
        // toward -30, negative back toward 0.
        if (girocanon > 0 && turn > -30)
        {
            turn -= 1;
            
        }
        if (girocanon < 0 && turn < 0)
        {
            turn += 1;
            
        }

        transform.localRotation = Quaternion.Euler(turn, 0, 0f);
    }
}
