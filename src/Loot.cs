/*
 * Drops a pickup into the world and handles its collection. Start flattens it to y=0, finds the
 * player, manager and Bases, tints it from materiales[valor] when material is set, and rolls its
 * exp from the player's expMax times cantidad. While stop is false and the player is within
 * distIm, Update turns it toward the ship and makes its collider a trigger; wait sets stop after
 * timeIman. On touching "Jugador" with inventory room, it adds cargo up to tope, awards exp and
 * levels, advances Bases progress when objetoN matches, and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loot : MonoBehaviour
{

    public Transform player;
    public GameObject[] partes;
    public Material[] materiales;
    public Bases coso;
    public int exp;
    public int valor;
    public int cantidad;
    /// <summary>
    /// stop ends attraction for good; it is set by wait, by a full inventory, or from the start
    /// when the player lacks iman.
    /// </summary>
    public bool material, stop;
    public bool dont;
    public GameObject[] radar;
    public manager manager;
    // Use this for initialization
    void Start()
    {

        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        // Without iman, stop starts true, so the pickup never moves toward the player.
        stop = !GameObject.Find("Jugador").GetComponent<Jugador>().iman;
        player = GameObject.Find("Jugador").GetComponent<Transform>();
        manager = GameObject.Find("Player").GetComponent<manager>();
        coso = GameObject.Find("Camara B").GetComponent<Bases>();
        if (material)
        {

            for (int c = 0; c < partes.Length; c++)
            {
                // valor indexes both materiales and the Inventario slot credited on pickup.
                partes[c].GetComponent<MeshRenderer>().material = materiales[valor];

                if(!dont)
                {
                    // Valor 0 gets a gray outline and other values their material colour; the
                    // radar marker takes the material in both cases.
                    if(valor!=0)
                    {
                        radar[0].GetComponent<MeshRenderer>().material = materiales[valor];
                        partes[c].GetComponent<Outline>().OutlineColor = materiales[valor].color;
                    }
                    else
                    {
                        radar[0].GetComponent<MeshRenderer>().material = materiales[valor];
                        partes[c].GetComponent<Outline>().OutlineColor = Color.gray;
                    }
                }
                else
                {
                    // With dont set, outline and radar are skipped and the pickup is moved to its
                    // parent's origin.
                    this.transform.localPosition = new Vector3(0, 0, 0);
                }
            }

        }


        // Example: expMax 250 gives a float in 10 to 25; the cast truncates it, say to 17, plus
        // valor 2 is 19, and with cantidad 3 exp becomes 57.
        exp = (int) Random.Range(GameObject.Find("Jugador").GetComponent<Jugador>().expMax/25, GameObject.Find("Jugador").GetComponent<Jugador>().expMax / 10) + (valor);
        exp = exp * cantidad;
        StartCoroutine(wait());
    }

    private void Update()
    {
        
        // The collider is a trigger only while being pulled, so OnTriggerEnter fires during
        // attraction and the pickup is solid otherwise.
        float distancia = Vector3.Distance(player.position,transform.position);
        if(!stop && distancia < GameObject.Find("Jugador").GetComponent<Jugador>().distIm)
        {
            gameObject.transform.LookAt(player);

            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 5);
            GetComponent<BoxCollider>().isTrigger = true;
        }
        else
        {
            GetComponent<BoxCollider>().isTrigger = false;
        }
    }

    private void OnTriggerEnter(Collider otro)
    {
        if(otro.CompareTag("Jugador"))
        {
            if (otro.GetComponent<Inventario>().can)
            {
                GameObject.Find("Player").GetComponent<manager>().expGet += exp;
                // When the load would reach tope, only the remaining space is added. Example: tope
                // 40, tots 35, cantidad 10 adds 5 to rec, to the slot and to tots.
                if ((otro.GetComponent<Inventario>().tots + cantidad) >= otro.GetComponent<Inventario>().tope)
                {
                    GameObject.Find("Player").GetComponent<manager>().rec += (otro.GetComponent<Inventario>().tope - otro.GetComponent<Inventario>().tots);
                    otro.GetComponent<Inventario>().cantidad[valor] += (int)(otro.GetComponent<Inventario>().tope - otro.GetComponent<Inventario>().tots);
                    otro.GetComponent<Inventario>().tots += (otro.GetComponent<Inventario>().tope - otro.GetComponent<Inventario>().tots);
                    if (exp < (otro.GetComponent<Jugador>().expMax - otro.GetComponent<Jugador>().exp))
                    {
                        otro.GetComponent<Jugador>().exp += exp;
                    }
                    else
                    {
                        // Overflow case: expMax 100, exp 90, loot 30 gives 100-90-30 = -20;
                        // subeNivel zeroes exp, and adding 20 carries the excess into the new
                        // level.
                        exp = (int)otro.GetComponent<Jugador>().expMax - (int)otro.GetComponent<Jugador>().exp - exp;
                        otro.GetComponent<Jugador>().subeNivel();
                        otro.GetComponent<Jugador>().exp += -exp;

                    }
                }
                else
                {
                    GameObject.Find("Player").GetComponent<manager>().rec += cantidad;
                    otro.GetComponent<Inventario>().cantidad[valor] += cantidad;
                    otro.GetComponent<Inventario>().tots += cantidad;
                    if (exp < (otro.GetComponent<Jugador>().expMax - otro.GetComponent<Jugador>().exp))
                    {
                        otro.GetComponent<Jugador>().exp += exp;
                    }
                    else
                    {
                        exp = (int)otro.GetComponent<Jugador>().expMax - (int)otro.GetComponent<Jugador>().exp - exp;
                        otro.GetComponent<Jugador>().subeNivel();
                        otro.GetComponent<Jugador>().exp += -exp;

                    }
                }
                // Bases progress adds the full cantidad when its tracked item matches valor.
                if (coso.objetoN == valor)
                {
                    coso.avance += cantidad;
                }
                Destroy(this.gameObject);

            }
            else
            {
                // With Inventario.can false the pickup stays in the world and is no longer
                // attracted.
                stop = true;
            }
        }
    }
    /// <summary>
    /// Attraction lasts timeIman seconds from Start, whatever the player's distance.
    /// </summary>
    IEnumerator wait() {
        yield return new WaitForSeconds(GameObject.Find("Jugador").GetComponent<Jugador>().timeIman);
        stop = true;
    }
}
