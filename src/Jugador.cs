/*
 * Runs the player ship: each frame it reads keys to thrust, reverse, turn and fire, FixedUpdate
 * caps speed and handles boost, and LateUpdate pins the ship to the y=0 plane. Update also works
 * out trade stats from carisma, fills the HP/XP bars, shows smoke and sparks by health fraction,
 * and when vida reaches zero opens the death panel with repair prices and run statistics from
 * manager. The panel's toggles set all, lvlK and SP through allMoney, lvlTimesK and halfSP.
 * repairDead or newShip then start coroutines that charge dinero and either respawn the ship or
 * hand off to manager.Niu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Jugador : MonoBehaviour
{
    //SUMAR DINERO
    public GameObject humoObjA, humoObjB, sparksObjA, sparksObjB, ded;
    /// <summary>
    /// Uses left of the full-money repair; repararNave spends one when all is chosen, and Update
    /// disables that option at 0.
    /// </summary>
    public int left;
    /// <summary>
    /// all and lvlK are the two repair payment choices; the toggle handlers keep at most one set,
    /// and repararNave clears both after a repair.
    /// </summary>
    public bool all, lvlK;
    public Toggle allTog, lvlTog, SPTog;
    public Button doMePls, ship;
    public Text precioAll, precioLvl, SPReturn, retire;
    public Scrollbar returnSPCount;
    /// <summary>
    /// Whole number of extra SP picked on the scrollbar (value times nivel), recomputed each frame
    /// while SPTog is on and read by atarashiShip.
    /// </summary>
    private float returnMySp;
    public bool SP;
    //SUMAR DINERO---------

    //VELOCIDAD Y TURBO
    public float boostSpd, velGiroBoost, spdNoBoost, velGiroNoBoost, boostForce;
    /// <summary>
    /// Set true in Start when Character.boost is nonzero; FixedUpdate ignores the boost key without
    /// it.
    /// </summary>
    public bool canBoost;
    /// <summary>
    /// True while not boosting: FixedUpdate clears it on the first boosted step and sets it again
    /// on release, and it also selects acel or boostForce as forward thrust.
    /// </summary>
    public bool y;
    //VELOCIDAD Y TURBO-------------

    //RADAR O MINIMAPA---------
    public KeyCode bst;
    /// <summary>
    /// Set in Start from nonzero Character fields; Loot reads iman to decide whether pickups are
    /// pulled toward the ship.
    /// </summary>
    public bool radar, iman;
    /// <summary>
    /// distRad is the radar camera's height; timeIman and distIm are read by Loot as how long and
    /// from how far a pickup is attracted.
    /// </summary>
    public float distRad, timeIman, distIm;
    public GameObject rad, camRad;
    //RADAR O MINIMAPA FIN---------

    private void Start()
    {
        manager.UI.SetActive(true);
        // The shot clip index is drawn once here, so every shot in this life uses the same clip
        // from disparos.
        random = Random.Range(0, disparos.Length);
        StartCoroutine(spawn());
        manager.camaraB.GetComponent<pasuMenu>().exitMe();

        // Unboosted speed and turn rate are captured before any boost changes them, so releasing
        // boost can restore them. Example: maxSpeed 20 gives boostSpd 30, as each release does.
        spdNoBoost = maxSpeed;
        velGiroNoBoost = velGiro;
        boostSpd = maxSpeed * 1.5f;
        velGiroBoost = velGiro / 2;

        // Particle systems are cached once so Update can set emission rates without looking them
        // up again.
        humoA = humoObjA.GetComponent<ParticleSystem>();
        humoB = humoObjB.GetComponent<ParticleSystem>();
        sparksA = sparksObjA.GetComponent<ParticleSystem>();
        sparksB = sparksObjB.GetComponent<ParticleSystem>();

        //cosas del radar
        if (GameObject.Find("Camara B").GetComponent<Character>().radar != 0)
        {
            radar = true;
        }

        // Each ability flag only becomes true here; a zero in Character leaves the inspector value
        // as it was.
        if (GameObject.Find("Camara B").GetComponent<Character>().iman != 0)
        {
            iman = true;
        }

        if (GameObject.Find("Camara B").GetComponent<Character>().boost != 0)
        {
            canBoost = true;
        }
    }

    /// <summary>
    /// Zeroes upgrades and progression. maxSpeed goes back to 20 instead of 0, while dinero, left
    /// and the key bindings are left unchanged.
    /// </summary>
    public void restart()
    {
        acel = 0;
        velGiro = 0;
        espera = 0;
        tenacidad =  0;
        carisma = 0;
        compra = 0;
        venta = 0;
        bonus = 0;
        precio = 0;
        maxSpeed = 20;
        dano = 0;
        vida = 0;
        vidaMax = 0;
        exp = 0;
        expMax = 0;
        nivel = 0;
        puntos = 0;
    }

    public void go()
    {
        StartCoroutine(pos());
    }

    public void tdnSpawn()
    {
        StartCoroutine(posTDN());
    }

    /// <summary>
    /// After 0.5 s, manager.last (1 to 9) selects one of manager's nine spawn arrays and
    /// manager.which indexes it. Example: last 3, which 2 gives spawns3[2]. A last outside 1 to 9
    /// keeps whatever the spawns field already held.
    /// </summary>
    public IEnumerator posTDN()
    {
        yield return new WaitForSeconds(0.5f);
        if(manager.last == 1)
        {
            spawns = manager.spawns1;
        }
        else if(manager.last == 2)
        {
            spawns = manager.spawns2;
        }
        else if (manager.last == 3)
        {
            spawns = manager.spawns3;
        }
        else if (manager.last == 4)
        {
            spawns = manager.spawns4;
        }
        else if (manager.last == 5)
        {
            spawns = manager.spawns5;
        }
        else if (manager.last == 6)
        {
            spawns = manager.spawns6;
        }
        else if (manager.last == 7)
        {
            spawns = manager.spawns7;
        }
        else if (manager.last == 8)
        {
            spawns = manager.spawns8;
        }
        else if (manager.last == 9)
        {
            spawns = manager.spawns9;
        }
        int rand = manager.which;
        this.gameObject.GetComponent<Transform>().position = spawns[rand].GetComponent<Transform>().position;
        this.gameObject.GetComponent<Transform>().rotation = spawns[rand].GetComponent<Transform>().rotation;
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so rand is 0 to Length-1 over every active
    /// object tagged "Inicio".
    /// </summary>
    public IEnumerator pos()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Inicio");
        int rand = Random.Range(0, spawns.Length);
        this.gameObject.GetComponent<Transform>().position = spawns[rand].GetComponent<Transform>().position;
        this.gameObject.GetComponent<Transform>().rotation = spawns[rand].GetComponent<Transform>().rotation;


        
    }
    /// <summary>
    /// Hides all thruster effects and refills health unless manager.save is set. After 0.15 s it
    /// hides the "Viaja" text and calls go, so the ship is placed about 0.65 s after Start.
    /// </summary>
    private IEnumerator spawn()
    {
        avan.SetActive(false);
        avanb.SetActive(false);
        avanc.SetActive(false);
        reve.SetActive(false);
        girIz.SetActive(false);
        girDer.SetActive(false);

        if (!manager.save)
        {
            vida = vidaMax;
        }
        
        lvl.text = nivel.ToString();
        
        yield return new WaitForSeconds(0.15f);
        // GameObject.Find returns only active objects; once "Viaja" is deactivated here, later
        // searches by that name return null.
        GameObject texto = GameObject.Find("Viaja");
        texto.SetActive(false);


        go();
    }

    //SUMAR DINERO
    public void allMoney(bool coso)
    {
        // Picking one repair option clears the other, so repararNave applies at most one charge.
        all = coso;
        lvlK = false;
    }

    /// <summary>
    /// Same exclusive pairing as allMoney, seen from the level-price side.
    /// </summary>
    public void lvlTimesK(bool coso)
    {
        lvlK = coso;
        all = false;
    }

    /// <summary>
    /// Independent of all and lvlK; only atarashiShip reads it, to decide whether extra SP are
    /// charged against the money handed on.
    /// </summary>
    public void halfSP(bool coso)
    {
        SP = coso;
    }
    // SUMAR DINERO---------


    //Reparar nave-------
    public void repairDead()
    {
        // SceneManager.LoadScene completes on a later frame, which is why repararNave waits 0.1 s
        // before searching the new scene for spawn points and camera objects.
        manager.sectorActual = manager.home;
        SceneManager.LoadScene("sectores");
        manager.textoNivel.SetActive(false);
        StartCoroutine(repararNave());
    }

    /// <summary>
    /// Charges for the repair: all empties dinero and uses one of left, while lvlK subtracts
    /// precio, for example 1500 at nivel 3. It then empties cargo, respawns at a random "Inicio",
    /// refills health and plays repair sounds before ending the death animation.
    /// </summary>
    private IEnumerator repararNave()
    {
        yield return new WaitForSeconds(0.1f);
        if (all)
        {
            dinero = 0;
            left--;
        }

        if (lvlK)
        {
            dinero -= (int)precio;
        }

        // Clearing enBase lets Update fire again; the death branch in Update set it true.
        GameObject.Find("Camara B").GetComponent<Bases>().enBase = false;
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Inicio");
        // Zeroes every slot of the Inventario.cantidad array.
        for (int a = 0; a < GameObject.Find("Jugador").GetComponent<Inventario>().cantidad.Length; a++)
        {
            GameObject.Find("Jugador").GetComponent<Inventario>().cantidad[a] = 0;
        }
        int rand = Random.Range(0, spawns.Length);
        this.gameObject.GetComponent<Transform>().position = spawns[rand].GetComponent<Transform>().position;
        this.gameObject.GetComponent<Transform>().rotation = spawns[rand].GetComponent<Transform>().rotation;
        // tiempo is 1 while the repair sounds play and 0.1 afterwards.
        GameObject.Find("Camara B").GetComponent<camara>().tiempo = 1;
        vida = vidaMax;
        ded.SetActive(false);
        canMove = true;
        all = false;
        lvlK = false;
        // Integer Random.Range(3, 7) gives 3 to 6 sound steps, 0.8 s apart.
        int random = Random.Range(3, 7);
        for (int i = 0; i < random; i++)
        {
            int random2 = Random.Range(0, fix.Length);
            GetComponent<AudioSource>().PlayOneShot(fix[random2]);
            yield return new WaitForSeconds(0.8f);
            GetComponent<AudioSource>().Stop();
        }
        manager.cantFixes++;
        death.GetComponent<Animation>().Play("muerteB");
        GameObject.Find("Camara B").GetComponent<camara>().tiempo = 0.1f;
    }
    // Reparar nave-----------

    //Reparando
    public void reparar()
    {
        StartCoroutine(repair());
    }

    /// <summary>
    /// Heals in 5 to 9 equal steps, 0.8 s apart, with movement locked. Example: vidaMax 200, vida
    /// 50, random 5 gives fixea 30, so 80, 110 and on up to 200. The final vidaMax assignment
    /// absorbs any float remainder.
    /// </summary>
    IEnumerator repair()
    {
        canMove = false;
        int random = Random.Range(5, 10);
        float fixea = (vidaMax - vida) / random;
        for (int i = 0; i < random; i++)
        {
            vida += fixea;
            int random2 = Random.Range(0, fix.Length);
            GetComponent<AudioSource>().PlayOneShot(fix[random2]);
            yield return new WaitForSeconds(0.8f);
            GetComponent<AudioSource>().Stop();
        }
        
        canMove = true;
        vida = vidaMax;
    }

    //Reparando
    
    public void newShip()
    {
        StartCoroutine(atarashiShip());
    }

    IEnumerator atarashiShip()
    {
        // Hands the remaining money to manager before the new ship is created. With SP set, 250
        // credits are deducted for each extra SP chosen.
        manager.extra = SP;
        ded.SetActive(false);
        death.GetComponent<Animation>().Play("muerteB");
        yield return new WaitForSeconds(0.1f);
        manager.fade.GetComponent<Animation>().Play("fullFade");
        yield return new WaitForSeconds(0.1f);
        // Example: dinero 2000 and returnMySp 2 give moneyLeft 2000 - 500 = 1500.
        if (SP)
        {
            manager.moneyLeft = dinero - (int) returnMySp * 250;
        }
        else
        {
            manager.moneyLeft = dinero;
        }
        manager.Niu();
    }

    /// <summary>
    /// Each level adds 100 to both expMax and vidaMax, refills health and grants one puntos.
    /// Example: expMax 100 becomes 200. exp is reset to 0, so callers must add any overflow
    /// afterwards, as Loot does.
    /// </summary>
    public void subeNivel()
    {
        nivel++;
        exp = 0;
        expMax = expMax + 100;
        vidaMax = vidaMax + 100;
        vida = vidaMax;
        puntos++;
        lvl.text = nivel.ToString();
    }

    /// <summary>
    /// Returns to level 0 with expMax 100; vidaMax, vida and puntos keep their values.
    /// </summary>
    public void lvlRestart()
    {
        nivel = 0;
        exp = 0;
        expMax = 100;
        lvl.text = nivel.ToString();
    }

    /// <summary>
    /// Runs after physics and Update, removing any pitch, roll or height that collisions added, so
    /// the ship stays flat on y=0.
    /// </summary>
    private void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }

    private void Update()
    {
        // Example: carisma 50 gives compra 5, venta 2.5 and bonus 10.
        compra = carisma / 10;
        venta = compra / 2;
        bonus = carisma / 5;

        rad.SetActive(radar);

        // The radar camera follows the ship's x and z at the fixed height distRad.
        camRad.GetComponent<Transform>().position = new Vector3(this.transform.position.x, distRad, this.transform.position.z);

        //SUMAR DINERO
        allTog.isOn = all;
        lvlTog.isOn = lvlK;

        // Overrides the toggle state just copied: the full-money option is unavailable with no
        // uses left or above level 5.
        if (left == 0 || nivel > 5)
        {
            allTog.interactable = false;
            allTog.isOn = false;
        }

        // The confirm button is usable only while one repair option is on.
        if (allTog.isOn || lvlTog.isOn)
        {
            doMePls.interactable = true;
        }

        if (!(allTog.isOn || lvlTog.isOn))
        {
            doMePls.interactable = false;
        }
        // SUMAR DINERO---------

        money.text = "Cr " + dinero;

        // Cargo warnings by fill: below 75% of tope neither shows, from 75% to just under full
        // spAlm shows, and at or over tope spNone shows. Example: tope 40 gives 29 for none, 30 to
        // 39 for spAlm and 40 for spNone.
        if (gameObject.GetComponent<Inventario>().tots < gameObject.GetComponent<Inventario>().tope * 0.75)
        {
            spNone.SetActive(false);
            spAlm.SetActive(false);
        }
        if (gameObject.GetComponent<Inventario>().tots >= gameObject.GetComponent<Inventario>().tope * 0.75 && gameObject.GetComponent<Inventario>().tots != gameObject.GetComponent<Inventario>().tope)
        {
            spNone.SetActive(false);
            spAlm.SetActive(true);
        }
        if (gameObject.GetComponent<Inventario>().tots >= gameObject.GetComponent<Inventario>().tope)
        {
            spNone.SetActive(true);
            spAlm.SetActive(false);
        }


        HP.fillAmount = vida / vidaMax;
        XP.fillAmount = exp / expMax;

        //humo y chispas
        if (vida >= vidaMax * 0.5f)
        {
            humoObjA.SetActive(false);
            sparksObjA.SetActive(false);
            humoObjB.SetActive(false);
            sparksObjB.SetActive(false);
        }

        if (vida >= vidaMax * 0.4f && vida < vidaMax * 0.5f)
        {
            humoObjA.SetActive(true);
            sparksObjA.SetActive(true);
            humoA.emissionRate = 10;
            sparksA.emissionRate = 20;
        }

        if (vida >= vidaMax * 0.3f && vida < vidaMax * 0.4f)
        {
            humoObjA.SetActive(true);
            sparksObjA.SetActive(true);
            sparksObjB.SetActive(true);
            humoA.emissionRate = 15;
            sparksA.emissionRate = 40;
            sparksB.emissionRate = 20;
        }

        if (vida < vidaMax * 0.3f)
        {
            humoObjA.SetActive(true);
            humoObjB.SetActive(true);
            sparksObjA.SetActive(true);
            sparksObjB.SetActive(true);
            humoA.emissionRate = 15;
            humoB.emissionRate = 15;
            sparksB.emissionRate = 40;
            sparksA.emissionRate = 40;
        }
        //humo y chispas fin

        if (vida <= 0)
        {
            // Setting vida to 1 makes this block run once per death instead of every frame.
            // Movement stays locked until a repair sets canMove again.
            manager.deds++;
            ded.SetActive(true);
            death.GetComponent<Animation>().Play("muerte");
            vida = 1;
            canMove = false;
            if (nivel != 0)
            {
                // Level repair price is 500 per level, with 500 as the minimum at level 0; nivel 3
                // gives 1500.
                precio = (int)nivel * 500;
            }
            else
            {
                precio = 500;
            }
            if (dinero < precio)
            {
                lvlTog.interactable = false;
            }
            else
            {
                lvlTog.interactable = true;
            }
            // The full-money option shows at least "100 Cr" and cannot be chosen with under 100
            // credits; [left] shows the uses remaining.
            if (dinero < 100)
            {
                precioAll.text = "100 Cr ["+left+"]";
                allTog.interactable = false;
            }
            else
            {
                precioAll.text = dinero + " Cr ["+left+"]";
                allTog.interactable = true;
            }
            precioLvl.text = precio + " Cr";
            // Builds the retirement summary from manager counters; accuracy is acu divided by
            // disp, times 100.
            retire.text = "Enemigos derrotados: " + manager.enem + "\n";
            retire.text += "Muertes: "+manager.deds+"\n";
            retire.text += "Quests completadas: " + manager.qCom + "\n";
            retire.text += "Quests aceptadas: " + manager.qAcc + "\n";
            retire.text += "Dinero gastado: " + manager.monGas + "\n";
            retire.text += "Dinero ganado: " + manager.monGan + "\n";
            retire.text += "Disparos: " + manager.disp+ "\n";
            retire.text += "Puntería: " + (manager.acu/manager.disp)*100+ "%\n";
            retire.text += "Recursos conseguidos: " + manager.rec + "\n";
            retire.text += "Experiencia conseguida: " + manager.expGet + "\n";
            retire.text += "Cantidad de reparaciones: " + manager.cantFixes;
            // enBase true blocks firing in Update while the death panel is up.
            GameObject.Find("Camara B").GetComponent<Bases>().enBase = true;
        }

        // numberOfSteps nivel+1 snaps the scrollbar to whole SP from 0 to nivel. Example: nivel 4
        // gives 5 steps (0, 0.25 … 1), which is 0 to 4 SP at 250 each. The ship button is disabled
        // while that cost exceeds dinero.
        if (SPTog.isOn)
        {
            returnSPCount.interactable = true;
            returnSPCount.numberOfSteps = (int)nivel + 1;
            returnMySp = returnSPCount.value * nivel;
            SPReturn.text = "Extra SP: " + returnMySp + " x " + returnMySp*250 + " Cr";
            manager.extraSP = (int)returnMySp;
            manager.precioSP = (int)returnMySp*250;
            if(returnMySp*250 > dinero)
            {
                ship.interactable = false;
            }
            else
            {
                ship.interactable = true;
            }
        }
        else
        {
            returnSPCount.interactable = false;
            SPReturn.text = "Extra SP: N/A";
        }

        // At most one level is gained per frame here; leftover exp is not carried over by
        // subeNivel.
        if (exp >= expMax)
        {
            subeNivel();
        }
        
        // Linear drag is copied every frame, so changes to desa take effect at once.
        player.drag = desa;
            // canFor gates the engine sound so delaySound plays it at most once per 0.8 s; forward
            // uses pitch 0.5 and the other keys pitch 1. Any movement key also makes the body
            // non-kinematic again.
            if (Input.GetKey(ad)&&canMove)
            {
                if (canFor)
                {
                    canFor = false;
                    GetComponent<AudioSource>().pitch = 0.5f;
                    StartCoroutine(delaySound());
                }
                avan.SetActive(true);
                avanb.SetActive(true);
                avanc.SetActive(true);
                if (gameObject.GetComponent<Rigidbody>().isKinematic)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                }
            }
            else
            {
                avan.SetActive(false);
                avanb.SetActive(false);
                avanc.SetActive(false);
            }
            if (Input.GetKey(at) && canMove)
            {
            if (canFor)
            {
                canFor = false;
                GetComponent<AudioSource>().pitch = 1;
                StartCoroutine(delaySound());
            }
                reve.SetActive(true);
                if (gameObject.GetComponent<Rigidbody>().isKinematic)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                }
            }
            else
            {
                reve.SetActive(false);
            }
            if (Input.GetKey(iz)&&canMove)
            {
            if (canFor)
            {
                canFor = false;
                GetComponent<AudioSource>().pitch = 1;
                StartCoroutine(delaySound());
            }
                // Turning torque is scaled by deltaTime, so it stays roughly frame-rate
                // independent.
                player.AddTorque(Vector3.up * -velGiro * Time.deltaTime);
                girIz.SetActive(true);
                if (gameObject.GetComponent<Rigidbody>().isKinematic)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                }
            }
            else
            {
                girIz.SetActive(false);
            }
        // Releasing any movement key cuts the engine sound and rearms canFor for the next press.
        if (Input.GetKeyUp(der) || Input.GetKeyUp(iz) || Input.GetKeyUp(ad) || Input.GetKeyUp(at))
        {
            GetComponent<AudioSource>().Stop();
            canFor = true;
        }
        if (Input.GetKey(der)&&canMove)
            {
            if (canFor)
            {
                canFor = false;
                GetComponent<AudioSource>().pitch = 1;
                StartCoroutine(delaySound());
            }
                player.AddTorque(Vector3.up * velGiro * Time.deltaTime);
                girDer.SetActive(true);
                if (gameObject.GetComponent<Rigidbody>().isKinematic)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                }
            }
            else
            {
                girDer.SetActive(false);
            }

        // Angular damping: a velocity change opposite to the current spin, proportional to
        // desaGiro.
        player.AddTorque(player.angularVelocity * -desaGiro * Time.deltaTime, ForceMode.VelocityChange);

        // Firing needs can, which disparo restores after espera, and is blocked while enBase is
        // true.
        if (Input.GetKey(disp)&&can&&!(GameObject.Find("Camara B").GetComponent<Bases>().enBase))
        {
            can = false;
            StartCoroutine(disparo());
        }
    }

    /// <summary>
    /// canFor returns to true after 0.8 s even if keys are still held, so a held key replays the
    /// sound.
    /// </summary>
    IEnumerator delaySound()
    {
        GetComponent<AudioSource>().PlayOneShot(forw);
        yield return new WaitForSeconds(0.8f);
        canFor = true;
    }

    /// <summary>
    /// Random pitch 0.5 to 1, then a bullet from bala at canon's pose pushed with a random force
    /// between spm and spt. It carries this ship's dano and is marked as the player's. can returns
    /// after espera, so espera is the fire interval.
    /// </summary>
    IEnumerator disparo()
    {
        GetComponent<AudioSource>().pitch = Random.Range(0.5f, 1f);
        GetComponent<AudioSource>().PlayOneShot(disparos[random]);
        clone = Instantiate(bala, canon.transform.position, canon.transform.rotation);
        clone.AddForce(clone.transform.forward * Random.Range(spm, spt));
        clone.GetComponent<Bala>().dano = dano;
        clone.GetComponent<Bala>().player = true;
        yield return new WaitForSeconds(espera);
        can = true;
    }

    void FixedUpdate()
    {

        // Clamps speed while keeping direction; a velocity of 30 with maxSpeed 20 is rescaled to
        // length 20.
        if (player.velocity.magnitude > maxSpeed)
        {
            player.velocity = player.velocity.normalized * maxSpeed;
        }
        // Boost needs the boost key, forward key, canMove and canBoost. The first boosted step
        // saves the current maxSpeed and velGiro, then adds acel*boostForce of force, raises the
        // speed cap, halves turning and blocks firing.
        if (Input.GetKey(bst)&&canMove&&canBoost&&Input.GetKey(ad))
        {
            if (y)
            {
                spdNoBoost = maxSpeed;
                velGiroNoBoost = velGiro;
                y = false;
            }
            player.AddRelativeForce(Vector3.forward * (acel * boostForce));
            maxSpeed = boostSpd;
            velGiro = velGiroBoost;
            can = false;
        }
        else if(!(Input.GetKey(bst)) && !(y) && canBoost)
        {
            // Restores the saved values and recomputes boostSpd and velGiroBoost from them,
            // matching the derivation in Start.
            maxSpeed = spdNoBoost;
            velGiro = velGiroNoBoost;
            boostSpd = maxSpeed * 1.5f;
            velGiroBoost = velGiro / 2;
            can = true;
            y = true;
        }

        // Thrust is acel when not boosting and boostForce while boosting, on top of the boost
        // force above; reverse pushes at a third of acel.
        if (Input.GetKey(ad)&&canMove)
            {
            if (y)
            {
                player.AddRelativeForce(Vector3.forward * acel);
            }
            else
            {
                player.AddRelativeForce(Vector3.forward * boostForce);
            }
            }
            if (Input.GetKey(at) && canMove)
            {
                player.AddRelativeForce(Vector3.forward * -acel / 3);
            }

    }

    //CANVAS EN LUGAR DE RENDER
    public Image HP, XP;
    public Text lvl, money;

    //UPGRADES
    public float acel, velGiro, desaGiro, desa, spm, spt, espera, tenacidad, carisma, compra, venta, bonus, precio;
    /// <summary>
    /// Speed cap applied in FixedUpdate; boosting swaps it with boostSpd, and restart sets it back
    /// to 20.
    /// </summary>
    public float maxSpeed;
    public GameObject avan, avanb, avanc, reve, girIz, girDer, canon, spNone, spAlm, inter;
    //MOVIMIENTO    
    public Rigidbody player;
    //BALA 
    public Rigidbody bala, clone;
    /// <summary>
    /// Damage copied to each bullet's Bala.dano when it is fired.
    /// </summary>
    public int dano;
    /// <summary>
    /// Key bindings for forward, reverse, left, right and fire; the boost key is bst.
    /// </summary>
    public KeyCode ad, at, iz, der, disp;

    //LEVEL UPS
    public float vida, vidaMax, exp, expMax, nivel;

    /// <summary>
    /// Points granted one per level by subeNivel.
    /// </summary>
    public int puntos;

    //DINERO
    public int dinero;

    //DISPARO
    public bool can;
    /// <summary>
    /// Shared game state: spawn arrays, run counters, fade and money handed on between ships.
    /// </summary>
    public manager manager;
    /// <summary>
    /// True when the engine sound may start again; cleared on a movement key and reset on key
    /// release or after 0.8 s.
    /// </summary>
    public bool canFor;
    public AudioClip forw;
    public AudioClip[] fix, disparos;
    /// <summary>
    /// Index into disparos fixed in Start; the repair loops use separate locals of the same name.
    /// </summary>
    int random;

    ParticleSystem humoA, sparksA, humoB, sparksB;

    //SOLARIUM
    public int solarium;
    public GameObject death;
    /// <summary>
    /// False while dead or repairing; every movement and boost check requires it.
    /// </summary>
    public bool canMove = true;

    //spawns
    public GameObject[] spawns;
}
