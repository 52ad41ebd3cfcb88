using UnityEngine;
using UnityEngine.UI;

public class TankShoot : MonoBehaviour {

    // The shell prefab carries Fireshoot, which does the rest once it hits something.
    public Rigidbody m_Shell;
    public Transform m_FireTransform;
    public float m_LaunchSpeed = 20f;
    public int numBullets;
    public Text textBullets;
    // Shots a second; BonusFireRate caps it at 5.
    public float m_FireRate = 1f;
    public Slider f_Slider;

    float nextFire;

    /// <summary>
    /// Called by the on-screen fire button. Nothing happens with no bullet left, or sooner than
    /// 1/m_FireRate s after the last shot.
    /// </summary>
    public void Fire()
    {
        if (numBullets <= 0 || Time.time < nextFire)
            return;
        nextFire = Time.time + 1f / m_FireRate;

        Rigidbody shellInstance = Instantiate(m_Shell, m_FireTransform.position, m_FireTransform.rotation);
        shellInstance.velocity = m_FireTransform.forward * m_LaunchSpeed;
        numBullets--;
        textBullets.text = numBullets.ToString();
    }
}
