/*
 * Turns its transform toward a target each frame, finding the Jugador object by name whenever the
 * target is null. With sector set, it always shows itself and tracks the player; otherwise its
 * flecha object shows only while manager.sectorActual is 0.
 */
using UnityEngine;

public class compass : MonoBehaviour
{

    public bool sector;
    public GameObject target;
    public GameObject flecha;
    public manager manager;

    void Start()
    {
        if (sector)
        {
            target = GameObject.Find("Jugador");
            flecha = gameObject;
        }
        manager = GameObject.Find("Player").GetComponent<manager>();
        flecha.SetActive(true);
    }

    void Update()
    {
        if(target==null)
        {
            target = GameObject.Find("Jugador");
        }
        if (manager.sectorActual == 0 || sector)
        {
            flecha.SetActive(true);
            transform.LookAt(target.transform);
        }
        else
        {
            flecha.SetActive(false);
        }
    }
}
