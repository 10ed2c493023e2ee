/*
 * Acts as a travel point to a sector. Start takes the shared UI objects, sector names and
 * per-sector wealth and difficulty from the manager on the Player object. It also stores its TDNS
 * spawn list in the manager slot for its nivel and, if this is the home sector, points the
 * manager's compass at itself. When a collider tagged Jugador enters, the travel prompt appears
 * with wealth and difficulty labels. Releasing the inter key while still inside runs change, which
 * fades the screen, records the previous and new sector in manager and loads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cambioNivel : MonoBehaviour
{

    /// <summary>
    /// Key whose release starts travel, but only while dentro is set.
    /// </summary>
    public KeyCode inter;
    public string[] nivelesDisplay;
    public string[] nivelesLoad;
    public int nivel;
    public int riqueza;
    public int dificultad;
    /// <summary>
    /// Copied to manager.which only when travelling to sector 0.
    /// </summary>
    public int which;
    public bool dentro;
    /// <summary>
    /// When set, TDNS is registered as the manager's spawn list for this nivel.
    /// </summary>
    public bool tdn;
    public bool home;
    public GameObject texto;
    public GameObject fade;
    public manager manager;
    public Text textoCh;
    public Text textoRiqueza;
    public Text textoDificultad;
    public GameObject[] TDNS;
    public compass flecha;
    private int whatever;

    void Start()
    {
        manager = GameObject.Find("Player").GetComponent<manager>();
        flecha = manager.flecha;
        texto = GameObject.Find("Player").GetComponent<manager>().textoNivel;
        fade = GameObject.Find("Player").GetComponent<manager>().fade;
        textoCh = GameObject.Find("Player").GetComponent<manager>().textoNivelDisplay;
        textoRiqueza = GameObject.Find("Player").GetComponent<manager>().textoRiq;
        textoDificultad = GameObject.Find("Player").GetComponent<manager>().textoDif;
        nivelesDisplay = manager.nombresDisplay;
        nivelesLoad = manager.nombres;
        // Only nivel values 1 to 9 have a spawn slot; any other value registers nothing.
        if(tdn)
        {
            if (nivel == 1)
            {
                manager.spawns1 = TDNS;
            }

            if (nivel == 2)
            {
                manager.spawns2 = TDNS;
            }

            if (nivel == 3)
            {
                manager.spawns3 = TDNS;
            }

            if (nivel == 4)
            {
                manager.spawns4 = TDNS;
            }

            if (nivel == 5)
            {
                manager.spawns5 = TDNS;
            }

            if (nivel == 6)
            {
                manager.spawns6 = TDNS;
            }

            if (nivel == 7)
            {
                manager.spawns7 = TDNS;
            }

            if (nivel == 8)
            {
                manager.spawns8 = TDNS;
            }

            if (nivel == 9)
            {
                manager.spawns9 = TDNS;
            }
        }
        if(nivel == manager.home)
        {
            home = true;
            flecha.target = gameObject;
        }
        // Both values are read by sector index from the manager's arrays, so nivel must be a valid
        // index into them.
        riqueza = manager.riqueza[nivel];
        dificultad = manager.dificultades[nivel];
    }

    void Update()
    {
        if (Input.GetKeyUp(inter) && dentro)
        {
            StartCoroutine(change());
        }
    }


    public IEnumerator change()
    {
        // Travel is ignored while the Bases component reports the player as in base.
        if(!GameObject.Find("Camara B").GetComponent<Bases>().enBase)
        {
            // manager.last is set before the fade, and sectorActual changes only after 0.25 s, so
            // the whole swap happens while the screen is fading. dentro is cleared so a second key
            // release during the fade starts no second trip.
            dentro = false;
            manager.last = manager.sectorActual;
            fade.GetComponent<Animation>().Play("fullFade");
            yield return new WaitForSeconds(.25f);
            manager.sectorActual = nivel;
            yield return new WaitForSeconds(.25f);
            Debug.Log("Nivel: " + nivel + " en " + this.gameObject.name);
            texto.SetActive(false);
            // Every non-zero nivel loads the same scene entry, index 1, and the chosen sector is
            // recorded in manager.sectorActual. The scene load completes on a later frame, so go
            // or tdnSpawn is called on the Jugador found in the current scene.
            if(nivel!=0)
            {
                SceneManager.LoadScene(nivelesLoad[1]);
                GameObject.Find("Jugador").GetComponent<Jugador>().go();
            }
            else
            {
                SceneManager.LoadScene(nivelesLoad[0]);
                manager.which = which;
                GameObject.Find("Jugador").GetComponent<Jugador>().tdnSpawn();
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Jugador"))
        {
            dentro = true;
            textoCh.text = "Presiona E para viajar a " + nivelesDisplay[nivel];
            textoRiqueza.text = "Riqueza: ";
            // Wealth labels: below 4 is Baja, 4 to 7 is Media and 8 or more is Alta, so a riqueza
            // of 5 reads Media. Difficulty uses below 2, 2 to 3, and above 3.
            if(riqueza<4)
            {
                textoRiqueza.text += "Baja";
            }
            if (riqueza >= 4 && riqueza < 8)
            {
                textoRiqueza.text += "Media";
            }
            if (riqueza >= 8)
            {
                textoRiqueza.text += "Alta";
            }
            textoDificultad.text = "Dificultad: ";
            if (dificultad < 2)
            {
                textoDificultad.text += "Baja";
            }
            if (dificultad >= 2 && dificultad <= 3)
            {
                textoDificultad.text += "Media";
            }
            if (dificultad > 3)
            {
                textoDificultad.text += "Alta";
            }
            texto.SetActive(true);
        }
    }

    /// <summary>
    /// Leaving the trigger hides the prompt and clears dentro, so the key no longer starts travel.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Jugador"))
        {
            texto.SetActive(false);
            dentro = false;
        }
    }
}
