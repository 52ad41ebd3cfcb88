using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class TankMove : MonoBehaviour {

    public float m_Speed = 12f;
    // BonusSpeed keeps the turn speed equal to the movement speed.
    public float m_TurnSpeed = 12f;
    public Slider s_Slider;

    float m_MovementInput;
    float m_TurnInput;

	// Update is called once per frame
	void Update () {
        // Input is read every frame and applied in FixedUpdate.
        m_MovementInput = CrossPlatformInputManager.GetAxis("Vertical");
        m_TurnInput = CrossPlatformInputManager.GetAxis("Horizontal");
    }

    private void FixedUpdate()
    {
        // m_Speed units a second along the tank's forward, and m_TurnSpeed degrees a second about Y.
        transform.Translate(transform.forward * (m_MovementInput * m_Speed * Time.deltaTime), Space.World);
        transform.Rotate(new Vector3(0, m_TurnInput * m_TurnSpeed * Time.deltaTime, 0), Space.World);
    }
}
