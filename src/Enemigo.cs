/*
 * Controls one enemy ship. Start gives it a random look, choosing one material per material group
 * for every renderer in that group and enabling one random piece per piece group. Outside menu
 * mode, Start then scales health, damage and speed from the player's stats and the current
 * sector's difficulty; in menu mode it uses fixed values. Each frame, Update handles death and
 * drops, shows smoke and sparks by health fraction, and picks a behaviour. The ship flees and
 * heals when hurt, wanders when the player is far or in base, and otherwise chases and fires. The
 * heal and disparo coroutines use flags to limit how often they run, and FixedUpdate caps the
 * ship's physics speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Enemigo : MonoBehaviour {
    public NavMeshAgent agent;
    /// <summary>
    /// When true, the ship skips every scene lookup, uses fixed stats and only wanders between
    /// "Nada" targets.
    /// </summary>
    public bool menu;
    /// <summary>
    /// For each piezas* array, Start activates one random element. For each material array, Start
    /// picks one material and applies it to every renderer in the matching object array.
    /// </summary>
    public GameObject[] piezasVid;
    public GameObject[] vidrio;
    public Material[] vidrios;

    public GameObject[] piezasAla;

    public GameObject[] piezasCanon;

    public GameObject[] cuerpo;
    public Material[] cuerpos;

    public GameObject[] piezasThr;
    public GameObject[] thrust;
    public Material[] thrusts;
    public GameObject[] piezasDet;
    public GameObject[] detail;
    public Material[] details;

    /// <summary>
    /// Prefabs dropped on death; each needs a Rigidbody because it is pushed forward when spawned.
    /// </summary>
    public GameObject[] loot;

    public GameObject jugador;

    public Transform canon;
    public GameObject bullet;
    public int vida;
    public int vidaMax;

    /// <summary>
    /// Seconds between shots; disparo waits this long before setting dispa again.
    /// </summary>
    public float time;

    private GameObject clone;

    private GameObject bala;

    private Transform player;
    private Transform sun;
    /// <summary>
    /// Experience given on death, rolled in Start from the player's expMax.
    /// </summary>
    public float exp;
    private bool can;

    /// <summary>
    /// stop is the distance under which the ship stops chasing and turns to fire; rango is the
    /// distance within which it engages at all. Both are rolled in Start.
    /// </summary>
    private float stop;
    private float dano;
    private float vel;
    private float sigue;
    private float sol;
    private float follow;
    private float rango;
    private float maxSpeed;
    /// <summary>
    /// Bounds for the random launch force applied to each bullet.
    /// </summary>
    private int dispMin;
    private int dispMax;
    /// <summary>
    /// Cleared when a shot starts and set again by disparo after time seconds, so at most one shot
    /// is in flight per delay.
    /// </summary>
    private bool dispa = true;

    private Bases coso;

    private Vector3 dir;
    private Vector3 dirNuevo;
    /// <summary>
    /// yendo means a wander target is chosen, nigero means a flee target is chosen, and healing
    /// means heal is running. Each stops the matching target pick or coroutine from repeating every
    /// frame.
    /// </summary>
    bool yendo;
    bool nigero;
    bool healing;
    int randomizer;
    /// <summary>
    /// Health at or below this makes the ship flee; it is rolled as a fifth to a quarter of
    /// vidaMax.
    /// </summary>
    int run;

    public manager manager;
    public Jugador play;
    public Character car;
    /// <summary>
    /// The flee and wander branches both store their candidates here and index them with
    /// randomizer.
    /// </summary>
    private GameObject[] target;
    GameObject[] targetNigero;

    private ParticleSystem humoA;
    private ParticleSystem sparksA;
    private ParticleSystem humoB;
    private ParticleSystem sparksB;
    public GameObject humoObjA;
    public GameObject humoObjB;
    public GameObject sparksObjA;
    public GameObject sparksObjB;
    public AudioClip[] disparos;
    /// <summary>
    /// One shot sound per ship, picked once in Start and reused by every shot.
    /// </summary>
    int random;

    // Use this for initialization
    void Start()
    {
        humoA = humoObjA.GetComponent<ParticleSystem>();
        humoB = humoObjB.GetComponent<ParticleSystem>();
        sparksA = sparksObjA.GetComponent<ParticleSystem>();
        sparksB = sparksObjB.GetComponent<ParticleSystem>();
        random = Random.Range(0, disparos.Length);
        // These lookups need objects named Player, Jugador, Camara B and Sol to exist in the
        // scene.
        if (!menu)
        {
            manager = GameObject.Find("Player").GetComponent<manager>();
            player = GameObject.Find("Jugador").transform;
            play = GameObject.Find("Jugador").GetComponent<Jugador>();
            car = GameObject.Find("Camara B").GetComponent<Character>();
            sun = GameObject.Find("Sol").transform;
            jugador = GameObject.Find("Jugador");
            coso = GameObject.Find("Camara B").GetComponent<Bases>();
            exp = Random.Range(10, jugador.GetComponent<Jugador>().expMax / 5);
        }
        vel = Random.Range(3, 7);
        rango = Random.Range(10, 25);
        stop = Random.Range(5, 10);
        int a = Random.Range(0, vidrios.Length);
        for (int i = 0; i < vidrio.Length; i++)
        {
            vidrio[i].GetComponent<MeshRenderer>().material = vidrios[a];
        }
        a = Random.Range(0, cuerpos.Length);
        for (int i = 0; i < cuerpo.Length; i++)
        {
            cuerpo[i].GetComponent<MeshRenderer>().material = cuerpos[a];
        }
        a = Random.Range(0, thrusts.Length);
        for (int i = 0; i < thrust.Length; i++)
        {
            thrust[i].GetComponent<MeshRenderer>().material = thrusts[a];
        }
        a = Random.Range(0, details.Length); 
        for (int i = 0; i < detail.Length; i++)
        {
            detail[i].GetComponent<MeshRenderer>().material = details[a];
        }
        a = Random.Range(0, piezasVid.Length);
        piezasVid[a].SetActive(true);

        a = Random.Range(0, piezasAla.Length);
        piezasAla[a].SetActive(true);

        a = Random.Range(0, piezasThr.Length);
        piezasThr[a].SetActive(true);

        a = Random.Range(0, piezasDet.Length);
        piezasDet[a].SetActive(true);

        a = Random.Range(0, piezasCanon.Length);
        piezasCanon[a].SetActive(true);
        // Only the chosen cannon piece gets activa called on it.
        piezasCanon[a].GetComponent<Pieza>().activa();
        if (!menu)
        {
            // The three difficulty bands are below 5, 5 to 6, and above 6. For example, with
            // play.dano 10 and car.dano 2 in the lowest band, vida is rolled from 46 up to 96.
            // With vidaMax 150 and car.vida 0, dano lies between 10 and 13.
            if (manager.dificultades[manager.sectorActual] < 5)
            {
                vida = Random.Range((play.dano * 5) - (car.dano * 2), (play.dano * 10) - (car.dano * 2));
                dano = Random.Range((play.vidaMax - car.vida) / 15, (play.vidaMax - car.vida) / 11);
                vel = Random.Range(play.acel * .5f, play.acel * .7f);
            }
            if (manager.dificultades[manager.sectorActual] >= 5 && manager.dificultades[manager.sectorActual] <= 6)
            {
                vida = Random.Range((play.dano * 7) - (car.dano * 2), (play.dano * 12) - (car.dano * 2));
                dano = Random.Range((play.vidaMax - car.vida) / 12, (play.vidaMax - car.vida) / 10);
                // Both bounds are equal, so in this band vel is exactly 0.9 times the player's
                // acceleration.
                vel = Random.Range(play.acel * .9f, play.acel * .9f);
            }
            if (manager.dificultades[manager.sectorActual] > 6)
            {
                vida = Random.Range((play.dano * 10) - (car.dano * 2), (play.dano * 15) - (car.dano * 2));
                dano = Random.Range((play.vidaMax - car.vida) / 10, (play.vidaMax - car.vida) / 7);
                vel = Random.Range(play.acel * .8f, play.acel * 1.2f);
            }
            // The speed cap is three quarters of the player's top speed; FixedUpdate enforces it.
            maxSpeed = play.maxSpeed * .75f;
        }
        else
        {
            vida = 100;
            dano = 100f;
            vel = 15f;
            maxSpeed = 15f;
        }
        // Halved after the band roll, so an acel of 1 in the top band gives an agent speed between
        // 0.4 and 0.6.
        vel = vel / 2;
        rango = Random.Range(30, 50);
        stop = Random.Range(10, 20);
        // Integer ranges with exclusive upper bounds: dispMin lies in 1000 to 1199, and dispMax
        // lies from dispMin up to dispMin plus 699.
        dispMin = Random.Range(1000, 1200);
        dispMax = Random.Range(dispMin, dispMin + 700);
        agent.speed = vel;
        // When the player's espera is exactly 0.5, health and damage are halved, with the
        // truncated half subtracted. A vida of 95 loses 47 and becomes 48.
        if (!menu)
            if (jugador.GetComponent<Jugador>().espera == .5)
            {
                vida = vida - (int)(vida * .5f);
                dano = dano - (int)(dano * .5f);
            }
        // vidaMax is the health the ship starts with, after any halving, and run is taken from it.
        vidaMax = vida;
        // With vidaMax 100, run is rolled as an integer from 20 to 24.
        run = Random.Range(vidaMax / 5, vidaMax / 4);
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy is deferred, so the rest of Update still runs this frame after the death
        // handling below.
        if (vida <= 0)
        {
            GameObject.Find("Player").GetComponent<manager>().enem += 1;
            // Drops one or two items, since the upper bound 3 is exclusive, each pushed forward
            // with a force of 5 to 9.
            int randomizar = Random.Range(1, 3);
            for (int i = 0; i < randomizar; i++)
            {
                int cual = Random.Range(0, loot.Length);
                clone = Instantiate(loot[cual], this.transform.position, this.transform.rotation);
                clone.GetComponent<Rigidbody>().AddForce(clone.transform.forward * Random.Range(5, 10));
            }
            GameObject.Find("Player").GetComponent<manager>().expGet += exp;
            // A reward smaller than the player's remaining gap to expMax is simply added;
            // otherwise the level-up path through subeNivel is taken.
            if (exp < jugador.GetComponent<Jugador>().expMax - jugador.GetComponent<Jugador>().exp)
            {
                jugador.GetComponent<Jugador>().exp += exp;
            }
            else
            {
                exp = (jugador.GetComponent<Jugador>().expMax - jugador.GetComponent<Jugador>().exp) - exp;
                jugador.GetComponent<Jugador>().subeNivel();
                jugador.GetComponent<Jugador>().exp += -exp;
            }
            // The Bases progress counter advances only while its accionN is 0.
            if (coso.accionN == 0)
            {
                coso.avance += 1;
            }
            manager.eneAct -= 1;
            Destroy(this.gameObject);
        }

        // The damage effects go in four bands of vida over vidaMax: at least 50% shows nothing,
        // 40–50% shows smoke and sparks A, 30–40% adds sparks B, and below 30% shows all four.
        // With vidaMax 100 and vida 35, the third band applies.
        if (vida >= vidaMax * .5f)
        {
            humoObjA.SetActive(false);
            sparksObjA.SetActive(false);
            humoObjB.SetActive(false);
            sparksObjB.SetActive(false);
        }
        if (vida >= vidaMax * .4f && vida < vidaMax * .5f)
        {
            humoObjA.SetActive(true);
            sparksObjA.SetActive(true);
            humoA.emissionRate = 5f;
            sparksA.emissionRate = 10f;
        }
        if (vida >= vidaMax * .3f && vida < vidaMax * .4f)
        {
            humoObjA.SetActive(true);
            sparksObjA.SetActive(true);
            sparksObjB.SetActive(true);
            humoA.emissionRate = 10f;
            sparksA.emissionRate = 20f;
            sparksB.emissionRate = 10f;
        }
        if (vida < vidaMax * .3f)
        {
            humoObjA.SetActive(true);
            humoObjB.SetActive(true);
            sparksObjA.SetActive(true);
            sparksObjB.SetActive(true);
            humoA.emissionRate = 10f;
            humoB.emissionRate = 10f;
            sparksB.emissionRate = 10f;
            sparksA.emissionRate = 20f;
        }
        if (!menu)
        {
            sigue = Vector3.Distance(player.position, this.transform.position);
            sol = Vector3.Distance(sun.position, this.transform.position);
            Vector3 dir = player.position;
            Vector3 or = gameObject.transform.position;
            // The angle between the ship's facing and the direction to the player; a shot is fired
            // only when it is 10 degrees or less.
            float inter = Vector3.Angle(dir - or, gameObject.transform.forward);
            // On the first frame at or below run, the ship picks a random "run"-tagged object,
            // which needs at least one to exist. It travels there until within 5 units, then
            // starts heal once.
            if (vida <= run)
            {
                if (!nigero)
                {
                    Debug.Log("nigeroooo");
                    target = GameObject.FindGameObjectsWithTag("run");
                    randomizer = Random.Range(0, target.Length);
                    Debug.Log(target[randomizer].name);
                    nigero = true;
                }
                follow = Vector3.Distance(target[randomizer].GetComponent<Transform>().position, transform.position);
                Vector3 look = target[randomizer].GetComponent<Transform>().position;
                if (follow >= 5)
                {
                    agent.SetDestination(look);
                }
                else if(!healing)
                {
                    StartCoroutine(heal());
                }
            }

            // Wanders while healthy if the player is beyond rango or in base. Reaching within 5
            // units of the chosen "Nada" target clears yendo, so the next frame picks a new one.
            if ((sigue > rango && vida > run) || (GameObject.Find("Camara B").GetComponent<Bases>().enBase && vida > run))
            {
                if (!yendo)
                {
                    target = GameObject.FindGameObjectsWithTag("Nada");
                    randomizer = Random.Range(0, target.Length);
                    yendo = true;
                }
                follow = Vector3.Distance(target[randomizer].GetComponent<Transform>().position, transform.position);
                Vector3 look = target[randomizer].GetComponent<Transform>().position;
                if (follow >= 5)
                {
                    agent.SetDestination(look);
                }
                else
                {
                    yendo = false;
                }
            }
            // Inside rango, the ship chases until closer than stop. Then it either fires, when
            // ready and facing within 10 degrees, or turns smoothly toward the player at a rate
            // scaled by Time.deltaTime.
            if (sigue < rango && !GameObject.Find("Camara B").GetComponent<Bases>().enBase && vida > run)
            {
                if (sigue >= stop)
                {
                    agent.SetDestination(player.position);
                }
                else
                {
                    if (dispa && inter <= 10)
                    {
                        transform.LookAt(player);
                        StartCoroutine(disparo());
                        dispa = false;
                    }
                    else
                    {
                        Vector3 direccion = (player.position - this.transform.position).normalized;
                        Quaternion lookRotation = Quaternion.LookRotation(direccion);
                        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, lookRotation, Time.deltaTime * 2);
                    }
                }
            }
        }
        else
        {
            // Menu ships only wander, using the same target-picking loop as the far-player case.
            if (!yendo)
            {
                target = GameObject.FindGameObjectsWithTag("Nada");
                randomizer = Random.Range(0, target.Length);
                yendo = true;
            }
            follow = Vector3.Distance(target[randomizer].GetComponent<Transform>().position, transform.position);
            Vector3 look = target[randomizer].GetComponent<Transform>().position;
            if (follow >= 5)
            {
                agent.SetDestination(look);
            }
            else
            {
                yendo = false;
            }
        }
    }

    void FixedUpdate()
    {
        // Keeps the direction and caps the magnitude, so with maxSpeed 15 a velocity of 20 is
        // scaled to 15.
        if (gameObject.GetComponent<Rigidbody>().velocity.magnitude > maxSpeed)
        {
            gameObject.GetComponent<Rigidbody>().velocity = gameObject.GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
        }
    }

    /// <summary>
    /// Waits 7 to 14 whole seconds, then restores full health. Clearing nigero makes a later drop
    /// below run pick a fresh flee target.
    /// </summary>
    IEnumerator heal()
    {
        healing = true;
        yield return new WaitForSeconds(Random.Range(7, 15));
        vida = vidaMax;
        nigero = false;
        healing = false;
    }

    /// <summary>
    /// Each shot randomises the audio pitch, spawns a bullet at the cannon carrying the damage
    /// truncated to int, aims it at the player and launches it with a force from dispMin up to
    /// dispMax.
    /// </summary>
    IEnumerator disparo()
    {
        this.GetComponent<AudioSource>().pitch = Random.Range(.5f, 1f);
        this.GetComponent<AudioSource>().PlayOneShot(disparos[random]);
        bala = GameObject.Instantiate(bullet, canon.position, canon.rotation);
        bala.GetComponent<Bala>().dano = (int)dano;
        bala.transform.LookAt(player);
        bala.GetComponent<Rigidbody>().AddForce(bala.transform.forward * Random.Range(dispMin, dispMax));
        yield return new WaitForSeconds(time);
        dispa = true;
    }
}
