using UnityEngine;

public class Compass : MonoBehaviour {


    GameObject[] gos;

    Vector3 vectorcompas;
    Quaternion anglecompas;

    Transform origen;
    Transform eje;
    Transform camera;

    // Use this for initialization
    void Start () {

        origen = GameObject.FindGameObjectWithTag("Player").transform;
        eje = GameObject.FindGameObjectWithTag("Eje").transform;

        // The first search is after 1 s, then every 2 s, so the needle updates only that often.
        InvokeRepeating("FindClosestEnemy", 1f, 2f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    //el codigo para obtener el enemigo mas cercano
    public void FindClosestEnemy()
    {
        gos = GameObject.FindGameObjectsWithTag("Enemys");

        // With no enemies, the needle keeps its last rotation.
        if (origen && gos.Length > 0)
        {
            GameObject closest = gos[0];
            float distance = Vector3.Distance(gos[0].transform.position, origen.transform.position);
            float curDistance = distance;

            //asignacion respecto a las distancias vuelve al bucle y busca el enemigo a menor distancia
            for (int i = 1; i < gos.Length; i++)
            {
                distance = Vector3.Distance(gos[i].transform.position, origen.transform.position);
                if (curDistance > distance)
                {
                    closest = gos[i];
                    curDistance = distance;
                }  

            }
            //aqui se encuentra el calculo del angulo del enemigo mas cercano
            Vector3 relative = closest.transform.position - origen.transform.position;
            // Height is ignored, so an enemy above or below still gives a flat bearing.
            relative.y = 0;
            // Vector3.Angle returns 0 to 180 degrees only.
            float angle = Vector3.Angle(relative, eje.transform.forward);
            // Enemies on the negative x side are mapped to 180 to 360 degrees, giving a
            // full-circle bearing.
            if (relative.x < 0)
                angle = 360 - angle;
            //rotacion de la brujula
            transform.localRotation = Quaternion.Euler(0, 0, angle * -1f);
        }
    }
}
