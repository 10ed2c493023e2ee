/*
 * Holds the game state and carries it across scene loads, mirroring it into PlayerPrefs. guarda
 * copies health, money, experience, level, points and solarium from Jugador, nine attribute counts
 * from Character, twelve inventory counts from Inventario, and this object's own ship part, color
 * and statistic fields. loadMe reads the same keys back and pushes most of them into those
 * components. Start loads the stored state, reads the save and seen flags and rolls per-sector
 * values. carga continues into sectores, stato and niuShip start over in jugador, and gobacko
 * saves and returns to Menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class manager : MonoBehaviour
{
    public GameObject textoNivel;
    public GameObject bases;
    public GameObject click;
    public GameObject fade;
    public GameObject fadeNave;
    public GameObject player;
    public GameObject camara;
    public GameObject camaraB;
    public GameObject UI;
    public GameObject pausa;
    public GameObject main;
    public GameObject inv;
    public GameObject menuNave;
    public Material star;
    public Material nostar;

    public Text textoNivelDisplay;
    public Text textoRiq;
    public Text textoDif;

    public int sectorActual;
    public int last;
    public int eneAct;
    /// <summary>
    /// Sector that carga places the player in through sectorActual.
    /// </summary>
    public int home;
    public int which;

    public compass flecha;

    public bool yes;
    /// <summary>
    /// dificultades, riqueza, solarium and solariumTop are indexed by sector; Start fills them over
    /// solarium.Length, so each must be at least that long.
    /// </summary>
    public int[] dificultades;
    public int[] riqueza;
    public int[] maxMat;
    public int[] solarium;
    public int[] solariumTop;
    public string[] nombres;
    public string[] nombresDisplay;
    /// <summary>
    /// Chooses the skybox each frame; mainMenu.starNest sets it.
    /// </summary>
    public bool starnest = true;

    public GameObject[] spawns1;
    public GameObject[] spawns2;
    public GameObject[] spawns3;
    public GameObject[] spawns4;
    public GameObject[] spawns5;
    public GameObject[] spawns6;
    public GameObject[] spawns7;
    public GameObject[] spawns8;
    public GameObject[] spawns9;

    public float[] colores;
    public float[] piezas;
    public float[] objs;
    public float vida;
    public float vidaMax;
    public float dinero;
    public float exp;
    public float expMax;
    public float niv;

    public float HP;
    public float MOV;
    public float DMG;
    public float INV;
    public float TEN;
    public float CAR;
    public float RAD;
    public float IM;
    public float BST;

    public float sol;
    public float vist;
    public float puntos;
    public float volumen;
    public float volumenGen;
    public float volMus;
    public bool guardado;
    public bool visto;
    public int extraSP;
    public int precioSP;
    public int moneyLeft;

    public bool extra;
    public bool restart;

    public AudioClip[] hits;
    public AudioClip[] shoot;
    public AudioClip[] fix;

    public float enem;
    public float deds;
    public float qCom;
    public float qAcc;
    public float monGas;
    public float monGan;
    public float disp;
    public float acu;
    public float rec;
    public float expGet;
    public float cantFixes;

    public int vidr;
    public int cano;
    public int al;
    public int thru;
    public int wing;
    public int deta;
    public int vidrCol;
    public int mainCol;
    public int detaCol;
    public int thrCol;

    /// <summary>
    /// Stored under the guarda key; guarda writes 1, and Start sets save from whether it is
    /// nonzero.
    /// </summary>
    public int saveMe;
    public bool save;

    public GameObject camRad;

    public int inve;

    void Update() {
        if (starnest){
            RenderSettings.skybox = star;
        }else{
            RenderSettings.skybox = nostar;
        }
    }

    public void loadMe(){
        // Takes back what the points of the ship so far gave, before its counts are overwritten.
        camaraB.GetComponent<Character>().redo();
		// Twelve slots are stored as keys inv0 to inv11, so Inventario.cantidad needs at least
		// twelve entries. PlayerPrefs.GetInt returns 0 for a key never written, so with no save
		// every value here loads as zero.
		for (int i = 0; i < 12; i++)
        {
            inve = PlayerPrefs.GetInt("inv"+i);
			player.GetComponent<Inventario>().cantidad[i] = inve;
        }
        vida = PlayerPrefs.GetInt("vida");
        player.GetComponent<Jugador>().vida = vida;
        vidaMax = PlayerPrefs.GetInt("vidaMax");
        player.GetComponent<Jugador>().vidaMax = vidaMax;
        dinero = PlayerPrefs.GetInt("dinero");
        player.GetComponent<Jugador>().dinero = (int)dinero;
        exp = PlayerPrefs.GetInt("exp");
        player.GetComponent<Jugador>().exp = exp;
        expMax = PlayerPrefs.GetInt("expMax");
        player.GetComponent<Jugador>().expMax = expMax;
        niv = PlayerPrefs.GetInt("nivel");
        player.GetComponent<Jugador>().nivel = niv;
        puntos = PlayerPrefs.GetInt("puntos");
        player.GetComponent<Jugador>().puntos = (int)puntos;
        sol = PlayerPrefs.GetInt("sol");
        player.GetComponent<Jugador>().solarium = (int)sol;

        HP = PlayerPrefs.GetInt("HP");
        MOV = PlayerPrefs.GetInt("MOV");
        DMG = PlayerPrefs.GetInt("DMG");
        INV = PlayerPrefs.GetInt("INV");
        TEN = PlayerPrefs.GetInt("TEN");
        CAR = PlayerPrefs.GetInt("CAR");
        RAD = PlayerPrefs.GetInt("RAD");
        IM = PlayerPrefs.GetInt("IM");
        BST = PlayerPrefs.GetInt("BST");
        // Radar range grows ten units per RAD point from a base of ten: RAD 0 gives 10, RAD 3
        // gives 40.
        player.GetComponent<Jugador>().distRad = RAD*10+10;

        camaraB.GetComponent<Character>().vida = (int)HP;
        camaraB.GetComponent<Character>().movimiento = (int)MOV;
        camaraB.GetComponent<Character>().dano = (int)DMG;
        camaraB.GetComponent<Character>().inventario = (int)INV;
        camaraB.GetComponent<Character>().tenacidad = (int)TEN;
        camaraB.GetComponent<Character>().carisma = (int)CAR;
        camaraB.GetComponent<Character>().radar = (int)RAD;
        camaraB.GetComponent<Character>().iman = (int)IM;
        camaraB.GetComponent<Character>().boost = (int)BST;

        menuNave.GetComponent<Nave2>().letsGo();

        // Part choices and colors are assigned after the letsGo call, so anything that call reads
        // from these fields still sees their earlier values.
        mainCol = PlayerPrefs.GetInt("mainCol");
        vidrCol = PlayerPrefs.GetInt("vidrCol");
        detaCol = PlayerPrefs.GetInt("detaCol");
        thrCol = PlayerPrefs.GetInt("thrCol");
        deta = PlayerPrefs.GetInt("deta");
        thru = PlayerPrefs.GetInt("thru");
        cano = PlayerPrefs.GetInt("cano");
        vidr = PlayerPrefs.GetInt("vidr");
        al = PlayerPrefs.GetInt("al");

        // Play statistics are restored only into this object's fields; nothing here pushes them to
        // other components.
        enem = PlayerPrefs.GetInt("enem");
        deds = PlayerPrefs.GetInt("deds");
        qCom = PlayerPrefs.GetInt("qCom");
        qAcc = PlayerPrefs.GetInt("qAcc");
        monGas = PlayerPrefs.GetInt("monGas");
        monGan = PlayerPrefs.GetInt("monGan");
        disp = PlayerPrefs.GetInt("disp");
        acu = PlayerPrefs.GetInt("acu");
        rec = PlayerPrefs.GetInt("rec");
        expGet = PlayerPrefs.GetInt("expGet");
        cantFixes = PlayerPrefs.GetInt("cantFixes");
    }

    /// <summary>
    /// Continues a saved game: it loads the stored state, returns the ship to flying condition,
    /// switches from the menu camera to the game camera and loads sectores. LoadScene completes on
    /// the next frame, so go and the UI activation below run before the new scene is in place.
    /// </summary>
    public void carga(){
        loadMe();
        // Drag 1 and angular drag 0.05 undo the 100000 that niuShip and fadeame set to hold the
        // ship still.
        player.GetComponent<Rigidbody>().drag = 1;
        player.GetComponent<Rigidbody>().angularDrag = 0.05f;
		player.GetComponent<Jugador>().enabled = true;
        camara.SetActive(false);
        player.SetActive(true);
        camaraB.SetActive(true);
        menuNave.GetComponent<Nave2>().UI.SetActive(true);
        player.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 0);
        sectorActual = home;
        SceneManager.LoadScene("sectores");
        player.GetComponent<Jugador>().go();
        UI.SetActive(true);
    }

    /// <summary>
    /// Writes the whole state: component values are first copied into this object's fields and then
    /// stored. It also records vist, which Start has already set to 1, and marks a save as present
    /// for the next Start.
    /// </summary>
    public void guarda(){
        saveMe = 1;
        save = true;
        for (int i = 0; i < 12; i++)
        {
            PlayerPrefs.SetInt("inv"+i,player.GetComponent<Inventario>().cantidad[i]);            
        }
        PlayerPrefs.SetInt("vist",(int)vist);
        PlayerPrefs.SetInt("guarda",saveMe);
        vida = player.GetComponent<Jugador>().vida;
		// Floats are stored as whole numbers, so fractions are dropped; a health of 37.8 is saved
		// as 37.
		PlayerPrefs.SetInt ("vida", (int)vida);
        vidaMax = player.GetComponent<Jugador>().vidaMax;
		PlayerPrefs.SetInt ("vidaMax", (int)vidaMax);
        dinero = player.GetComponent<Jugador>().dinero;
		PlayerPrefs.SetInt ("dinero", (int)dinero);
        exp = player.GetComponent<Jugador>().exp;
		PlayerPrefs.SetInt ("exp", (int)exp);
        expMax = player.GetComponent<Jugador>().expMax;
		PlayerPrefs.SetInt ("expMax", (int)expMax);
        niv = player.GetComponent<Jugador>().nivel;
		PlayerPrefs.SetInt ("nivel", (int)niv);
        puntos = player.GetComponent<Jugador>().puntos;
		PlayerPrefs.SetInt ("puntos", (int)puntos);
        sol = player.GetComponent<Jugador>().solarium;
        PlayerPrefs.SetInt("sol", (int)sol);

        HP = camaraB.GetComponent<Character>().vida;
        PlayerPrefs.SetInt("HP", (int)HP);
        MOV = camaraB.GetComponent<Character>().movimiento;
        PlayerPrefs.SetInt("MOV", (int)MOV);
        DMG = camaraB.GetComponent<Character>().dano;
        PlayerPrefs.SetInt("DMG", (int)DMG);
        INV = camaraB.GetComponent<Character>().inventario;
        PlayerPrefs.SetInt("INV", (int)INV);
        TEN = camaraB.GetComponent<Character>().tenacidad;
        PlayerPrefs.SetInt("TEN", (int)TEN);
        CAR = camaraB.GetComponent<Character>().carisma;
        PlayerPrefs.SetInt("CAR", (int)CAR);
        RAD = camaraB.GetComponent<Character>().radar;
        PlayerPrefs.SetInt("RAD", (int)RAD);
        IM = camaraB.GetComponent<Character>().iman;
        PlayerPrefs.SetInt("IM", (int)IM);
        BST = camaraB.GetComponent<Character>().boost;
        PlayerPrefs.SetInt("BST", (int)BST);

        // These come from this object's fields rather than from a component, so whatever changes
        // the ship's parts or colors must set them here before guarda runs.
        PlayerPrefs.SetInt("vidr", vidr);
		PlayerPrefs.SetInt("cano", cano);
		PlayerPrefs.SetInt("al", al);
		PlayerPrefs.SetInt("thru", thru);
		PlayerPrefs.SetInt("deta", deta);
		PlayerPrefs.SetInt("vidrCol", vidrCol);
        PlayerPrefs.SetInt("mainCol", mainCol);
        PlayerPrefs.SetInt("detaCol", detaCol);
		PlayerPrefs.SetInt("thrCol", thrCol);

		PlayerPrefs.SetInt("enem", (int)enem);
		PlayerPrefs.SetInt("deds", (int)deds);
		PlayerPrefs.SetInt("qCom", (int)qCom);
		PlayerPrefs.SetInt("qAcc", (int)qAcc);
		PlayerPrefs.SetInt("monGas",(int)monGas);
		PlayerPrefs.SetInt("monGan", (int)monGan);
		PlayerPrefs.SetInt("disp", (int)disp);
        PlayerPrefs.SetInt("acu", (int)acu);
        PlayerPrefs.SetInt("rec", (int)rec);
        PlayerPrefs.SetInt("expGet", (int)expGet);
        PlayerPrefs.SetInt("cantFixes", (int)cantFixes);
    }

    public void stato()
    {
        // A new game starts a new ship even when a save exists; Continue is what loads it.
        restart = true;
        player.SetActive(true);
        camara.SetActive(true);
        SceneManager.LoadScene("jugador");
    }

    public void Niu(){
        StartCoroutine(niuShip());
    }

    /// <summary>
    /// After half a second it rebuilds a fresh ship. The ship is pinned at main's position with
    /// Jugador disabled, the menu camera replaces the game camera, and pause and UI are hidden.
    /// Health is refilled to vidaMax, damage effects are cleared, Nave2.azar is called and the
    /// jugador scene loads with restart set.
    /// </summary>
    IEnumerator niuShip()
    {
        yield return new WaitForSeconds(0.5f);
        // Drag this high holds the rigidbody almost still while it sits at the menu point; carga
        // sets it back.
        player.GetComponent<Rigidbody>().drag = 100000;
        player.GetComponent<Rigidbody>().angularDrag = 100000;
        player.transform.position = main.transform.position;
        player.transform.rotation = Quaternion.Euler(0, 0, 0);
        player.GetComponent<Jugador>().enabled = false;
        pausa.SetActive(false);
        camaraB.SetActive(false);
        player.SetActive(true);
        camara.SetActive(true);
        UI.SetActive(false);
        player.GetComponent<Jugador>().vida = player.GetComponent<Jugador>().vidaMax;
        player.GetComponent<Jugador>().humoObjA.SetActive(false);
        player.GetComponent<Jugador>().sparksObjA.SetActive(false);
        player.GetComponent<Jugador>().humoObjB.SetActive(false);
        player.GetComponent<Jugador>().sparksObjB.SetActive(false);
		player.GetComponent<Jugador>().canMove = true;
        menuNave.GetComponent<Nave2>().azar();
        restart = true;
        SceneManager.LoadScene("jugador");
    }

    IEnumerator fadeame()
    {
        Scene escena = SceneManager.GetActiveScene();
        string nombre = escena.name;
        // State is saved from any scene except jugador.
        if (nombre != "jugador")
        {
            guarda();
        }
        fade.GetComponent<Animation>().Play("fullFade");
        fadeNave.GetComponent<Animation>().Play("fullFade");
        // Time scale is restored so the one-second wait runs even if the game was paused, and the
        // pause menu is left, so the next start is unpaused.
        Time.timeScale = 1f;
        camaraB.GetComponent<pasuMenu>().es = false;
        // After the one-second fade the ship is pinned as in niuShip, but here the player and both
        // cameras are switched off before the Menu scene loads.
        yield return new WaitForSeconds(1f);
        player.GetComponent<Rigidbody>().drag = 100000;
        player.GetComponent<Rigidbody>().angularDrag = 100000;
        player.transform.position = main.transform.position;
        player.transform.rotation = Quaternion.Euler(0, 0, 0);
        player.GetComponent<Jugador>().enabled = false;
        pausa.SetActive(false);
        player.SetActive(false);
        camara.SetActive(false);
        camaraB.SetActive(false);
        SceneManager.LoadScene("Menu");
    }

    public void gobacko()
    {
        StartCoroutine(fadeame());
    }

    void Start()
    {
        // Keeps this object alive across scene loads, so the fields below survive the LoadScene
        // calls in this class.
        DontDestroyOnLoad(this.gameObject);
        // Runs whether or not a save exists.
        loadMe();
        vist = PlayerPrefs.GetInt("vist");
        saveMe = PlayerPrefs.GetInt("guarda");
        if (saveMe == 0)
        {
            save = false;
        }
        else
        {
            save = true;
        }
        if (vist == 0)
        {
            visto = false;
        }
        else
        {
            visto = true;
        }
        // vist becomes 1 only after visto is read, so the next save records this viewing.
        vist = 1;
        for (int i = 0; i < solarium.Length; i++)
        {
            // Random.Range with ints excludes the top, so solariumTop is 50 to 99, and solarium
            // runs from 10 up to one less than ten below it: a top of 60 gives 10 to 49.
            // Difficulty is 1 to 4 and richness 3 to 9.
            solariumTop[i] = UnityEngine.Random.Range(50, 100);
            solarium[i] = UnityEngine.Random.Range(10, solariumTop[i] - 10);
            dificultades[i] = UnityEngine.Random.Range(1, 5);
            riqueza[i] = UnityEngine.Random.Range(3, 10);
        }
        // Sector 0 is overridden after the loop with difficulty 20, richness 10 and maxMat 150,
        // while its solarium values stay random; the arrays must not be empty.
        dificultades[0] = 20;
        riqueza[0] = 10;
        maxMat[0] = 150;
    }
}
