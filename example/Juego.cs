/*
 * Builds in code the objects each scene holds, wires their fields, and then drives the game from
 * text commands. Construir resets the host, makes the prefab templates, builds the objects kept
 * across scenes, and registers each scene name with the function that fills it before starting at
 * "splash". Shared state lives in the static fields: the prefab templates are used by both
 * Persistentes and the scene builders, and manager and jugador are read by those builders and by
 * Comando. Rellenar gives any engine-typed field that is still empty a blank object after the
 * explicit wiring. Comando and Click find their targets among the host's active objects by name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds, in code, the objects each scene holds, wires what the inspector would
/// set, fills every other empty engine field with a blank placeholder, and runs the commands.
/// </summary>
public static class Juego
{
    /// <summary>
    /// Set once in Persistentes; the scene builders and Comando read them afterwards.
    /// </summary>
    public static manager manager;
    public static Jugador jugador;
    public static GameObject camaraB;
    /// <summary>
    /// Prefab templates, null until Prefabs runs, so every builder that uses them depends on
    /// Prefabs running first.
    /// </summary>
    static GameObject bala, balaEnemiga, asteroide, cumulo, loot;

    /// <summary>
    /// A fresh engine with the kept objects and the prefabs, the scenes registered and "splash"
    /// loaded.
    /// </summary>
    public static void Construir()
    {
        Host.Reset();
        // Must come before Persistentes, which takes jugador.bala from bala's Rigidbody; in the
        // other order bala is null and GetComponent throws.
        Prefabs();
        Persistentes();
        Host.RegisterScene("splash", Splash);
        Host.RegisterScene("Menu", Menu);
        // Registered with an empty builder, so loading "jugador" builds nothing of its own.
        Host.RegisterScene("jugador", () => { });
        Host.RegisterScene("tierradenadie", TierraDeNadie);
        Host.RegisterScene("sectores", Sectores);
        Host.Start("splash");
    }

    /// <summary>
    /// y is always 0 and x, z are world coordinates, because SetParent keeps the world position by
    /// default; Obj("canon", nave, 0, 1.5f) sits at world (0, 0, 1.5) whatever the parent's
    /// position.
    /// </summary>
    static GameObject Obj(string nombre, GameObject padre = null, float x = 0, float z = 0, string tag = "Untagged")
    {
        GameObject g = new GameObject(nombre) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        if (padre != null)
        {
            g.transform.SetParent(padre.transform);
        }
        return g;
    }

    /// <summary>
    /// Each call makes a new child object carrying only the component T, and returns the component.
    /// </summary>
    static T Con<T>(string nombre, GameObject padre) where T : Component, new()
    {
        return Obj(nombre, padre).AddComponent<T>();
    }

    /// <summary>
    /// Fills every still-empty public field of an engine type with a blank object named after the
    /// script and the field, under the script's object. Fields of the game's own types are wired.
    /// </summary>
    static void Rellenar(Component dueno)
    {
        // DeclaredOnly limits this to the script's own public instance fields, so fields inherited
        // from base classes are never touched.
        foreach (FieldInfo campo in dueno.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            string nombre = dueno.GetType().Name + "." + campo.Name;
            Type tipo = campo.FieldType;
            object valor = campo.GetValue(dueno);
            // A field whose type, or array element type, comes from another assembly than
            // GameObject's is left alone; this covers int, float, string and the game's own
            // scripts, which are wired by hand.
            if ((tipo.IsArray ? tipo.GetElementType() : tipo).Assembly != typeof(GameObject).Assembly)
            {
                continue;
            }
            // A null or empty array becomes one blank element, e.g. an empty Material[] field x on
            // musica gets one material named "musica.x[0]"; a non-empty array is kept even if its
            // elements are null.
            if (tipo.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(tipo.GetElementType()) && (valor == null || ((Array)valor).Length == 0))
            {
                Array lista = Array.CreateInstance(tipo.GetElementType(), 1);
                lista.SetValue(Blanco(tipo.GetElementType(), nombre + "[0]", dueno.gameObject), 0);
                campo.SetValue(dueno, lista);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(tipo) && valor == null)
            {
                // A single reference is filled only when null, so anything set explicitly before
                // Rellenar survives; value-typed engine fields fail the IsAssignableFrom test and
                // are skipped.
                campo.SetValue(dueno, Blanco(tipo, nombre, dueno.gameObject));
            }
        }
    }

    /// <summary>
    /// Three cases: a GameObject becomes a new child, a Component becomes a child carrying it, and
    /// any other engine object is constructed, named and left unparented.
    /// </summary>
    static object Blanco(Type tipo, string nombre, GameObject padre)
    {
        if (tipo == typeof(GameObject))
        {
            return Obj(nombre, padre);
        }
        if (typeof(Component).IsAssignableFrom(tipo))
        {
            GameObject g = Obj(nombre, padre);
            // The generic AddComponent<T> is built at run time because the type is known only as a
            // Type value.
            return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(tipo).Invoke(g, null);
        }
        // The type needs a public parameterless constructor, otherwise Activator throws
        // MissingMethodException.
        UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(tipo);
        o.name = nombre;
        return o;
    }

    static Material[] Materiales(string nombre, int cuantos)
    {
        // Red rises and green falls with i over sevenths, with blue fixed at 0.5: i = 0 gives (0,
        // 1, 0.5) and i = 2 gives about (0.29, 0.71, 0.5).
        return Enumerable.Range(0, cuantos).Select(i => new Material { name = nombre + "[" + i + "]", color = new Color(i / 7f, 1 - i / 7f, 0.5f) }).ToArray();
    }

    static GameObject[] Puntos(string nombre, string tag, params float[] xz)
    {
        // Values are read as x, z pairs and a trailing odd value is dropped; ("Nada", "Nada", -20,
        // 20, 20, 20, 0, -20) gives three root objects, all named and tagged "Nada", at (-20, 20),
        // (20, 20) and (0, -20).
        return Enumerable.Range(0, xz.Length / 2).Select(i => Obj(nombre, null, xz[2 * i], xz[2 * i + 1], tag)).ToArray();
    }

    static Transform[] Transforms(GameObject[] puntos)
    {
        return puntos.Select(p => p.transform).ToArray();
    }

    /// <summary>
    /// Two variants of each part group (each with a Pieza) and one renderer of each colour group,
    /// under the ship, set on the fields that Enemigo and Nave2 share.
    /// </summary>
    static void Partes(Component dueno, GameObject nave, Enemigo enemigo)
    {
        // Fields are looked up by name on the runtime type; if one is missing GetField returns
        // null and SetValue throws, so only types that declare all nine groups and their material
        // arrays work here.
        Type tipo = dueno.GetType();
        Vector3 donde = nave.transform.position;
        foreach (string grupo in new[] { "piezasVid", "piezasAla", "piezasCanon", "piezasThr", "piezasDet" })
        {
            GameObject[] piezas = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // Every variant sits at the ship's own world x, z as its child.
                piezas[i] = Obj(grupo + "[" + i + "]", nave, donde.x, donde.z);
                piezas[i].AddComponent<MeshRenderer>();
                Pieza pieza = piezas[i].AddComponent<Pieza>();
                // nave stays null for the player's menu ship and is the enemy itself for an enemy.
                pieza.player = jugador;
                pieza.nave = enemigo;
                pieza.disparo = 1.5f;
                // Variant 0 gets hp 20 and dmg 2, and variant 1 gets hp 30 and dmg 3; only cannons
                // get a nonzero rof.
                pieza.hp = 20 + 10 * i;
                pieza.dmg = 2 + i;
                pieza.spd = 2;
                pieza.trn = 10;
                pieza.rof = grupo == "piezasCanon" ? 0.3f : 0;
                // All variants start inactive; Nave2.elige later activates only the one whose
                // index manager records.
                piezas[i].SetActive(false);
            }
            // Two variants per group make Nave2.azar's Random.Range(0, Length) pick index 0 or 1.
            tipo.GetField(grupo).SetValue(dueno, piezas);
        }
        foreach (string grupo in new[] { "vidrio", "cuerpo", "thrust", "detail" })
        {
            GameObject pieza = Obj(grupo, nave, donde.x, donde.z);
            pieza.AddComponent<MeshRenderer>();
            // Each colour group is one renderer in a one-element array, and its material array is
            // the group's name plus "s".
            tipo.GetField(grupo).SetValue(dueno, new[] { pieza });
            // Three materials, e.g. "Nave2.vidrios[0]" to "[2]", so azar picks a colour index from
            // 0 to 2.
            tipo.GetField(grupo + "s").SetValue(dueno, Materiales(tipo.Name + "." + grupo + "s", 3));
        }
    }

    /// <summary>
    /// The four effect fields take the GameObject of a new ParticleSystem child; the script type
    /// must declare all four.
    /// </summary>
    static void Efectos(Component dueno)
    {
        foreach (string efecto in new[] { "humoObjA", "humoObjB", "sparksObjA", "sparksObjB" })
        {
            dueno.GetType().GetField(efecto).SetValue(dueno, Con<ParticleSystem>(efecto, dueno.gameObject).gameObject);
        }
    }

    /// <summary>
    /// Order matters: loot is built first because the asteroid references it, and the asteroid is
    /// built before the cluster that lists it.
    /// </summary>
    static void Prefabs()
    {
        loot = Obj("Loot");
        Loot l = loot.AddComponent<Loot>();
        l.material = true;
        l.cantidad = 5;
        l.materiales = Materiales("Loot.materiales", 7);
        l.partes = new[] { Con<MeshRenderer>("parte", loot).gameObject };
        l.partes[0].AddComponent<Outline>();
        l.radar = new[] { Con<MeshRenderer>("radar", loot).gameObject };
        // Drag makes dropped loot slow down instead of drifting for ever.
        loot.AddComponent<Rigidbody>().drag = 1;
        loot.AddComponent<BoxCollider>();
        Host.Prefab(loot);

        // Asteroide.Update instantiates this loot when vida reaches 0 and sets its valor to the
        // asteroid's mat.
        asteroide = Obj("Asteroide");
        Asteroide a = asteroide.AddComponent<Asteroide>();
        a.vida = 20;
        a.loot = loot;
        asteroide.AddComponent<BoxCollider>().size = new Vector3(3, 3, 3);
        Host.Prefab(asteroide);

        cumulo = Obj("Cumulo");
        multAst m = cumulo.AddComponent<multAst>();
        m.asteroides = new[] { asteroide };
        // The cluster sits at the origin, so these world positions are also local ones: (-4, 0),
        // (4, 0) and (0, 4).
        m.pos = new[] { Obj("pos", cumulo, -4, 0).transform, Obj("pos", cumulo, 4, 0).transform, Obj("pos", cumulo, 0, 4).transform };
        // One empty slot per spawn position.
        m.asts = new Asteroide[3];
        Host.Prefab(cumulo);

        bala = Bala("Bala", 2);
        balaEnemiga = Bala("Bala enemiga", 2);
    }

    static GameObject Bala(string nombre, int tiempo)
    {
        GameObject b = Obj(nombre);
        b.AddComponent<Rigidbody>().drag = 0;
        // A trigger collider lets Bala.OnTriggerEnter run without the bullet being stopped, so it
        // goes on after a hit.
        b.AddComponent<BoxCollider>().isTrigger = true;
        b.AddComponent<Bala>();
        b.AddComponent<Delete>().tiempo = tiempo;
        Host.Prefab(b);
        return b;
    }

    /// <summary>
    /// What is kept across scenes: "Player", the ship, both cameras, the ship menu, the HUD, the
    /// death screen and the menus.
    /// </summary>
    static void Persistentes()
    {
        // The name matters: Bala.Start and Bala.OnTriggerEnter find the manager through
        // GameObject.Find("Player").
        GameObject player = Obj("Player");
        manager = player.AddComponent<manager>();
        AudioSource altavoz = player.AddComponent<AudioSource>();
        musica musica = player.AddComponent<musica>();
        musica.repr = altavoz;
        // Rellenar runs after these three fields are set, so it only fills the others.
        musica.menuTimes = new[] { 30 };
        musica.backgroundTimes = new[] { 45 };
        Rellenar(musica);

        // The "Jugador" tag is what an enemy bullet checks before it takes the Jugador component
        // from the same object.
        GameObject nave = Obj("Jugador", null, 0, 0, "Jugador");
        jugador = nave.AddComponent<Jugador>();
        Inventario bodega = nave.AddComponent<Inventario>();
        // Twelve resource slots; Inventario sums them into tots each frame and can stays true
        // while tots is below 50.
        bodega.cantidad = new int[12];
        bodega.tope = 50;
        Rigidbody cuerpo = nave.AddComponent<Rigidbody>();
        nave.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        nave.AddComponent<AudioSource>();

        GameObject hud = Obj("HUD");
        // The death screen is a child of "Player", so it is kept with it, and it starts hidden.
        GameObject muerte = Obj("Muerte", player);
        muerte.AddComponent<Animation>();
        muerte.SetActive(false);
        jugador.manager = manager;
        jugador.player = cuerpo;
        jugador.bala = bala.GetComponent<Rigidbody>();
        jugador.canon = Obj("canon", nave, 0, 1.5f);
        jugador.ad = KeyCode.W;
        jugador.at = KeyCode.S;
        jugador.iz = KeyCode.A;
        jugador.der = KeyCode.D;
        jugador.disp = KeyCode.Space;
        jugador.bst = KeyCode.LeftShift;
        jugador.spm = 1500;
        jugador.spt = 2000;
        jugador.desa = 0.5f;
        jugador.desaGiro = 1;
        jugador.boostForce = 2;
        jugador.distRad = 10;
        jugador.left = 3;
        jugador.can = true;
        jugador.canFor = true;
        jugador.y = true;
        jugador.ded = muerte;
        jugador.death = muerte;
        jugador.allTog = Con<Toggle>("allTog", muerte);
        jugador.lvlTog = Con<Toggle>("lvlTog", muerte);
        jugador.SPTog = Con<Toggle>("SPTog", muerte);
        jugador.doMePls = Con<Button>("repairDead", muerte);
        jugador.ship = Con<Button>("newShip", muerte);
        jugador.precioAll = Con<Text>("precioAll", muerte);
        jugador.precioLvl = Con<Text>("precioLvl", muerte);
        jugador.SPReturn = Con<Text>("SPReturn", muerte);
        jugador.retire = Con<Text>("retire", muerte);
        jugador.returnSPCount = Con<Scrollbar>("returnSPCount", muerte);
        jugador.HP = Con<Image>("HP", hud);
        jugador.XP = Con<Image>("XP", hud);
        jugador.lvl = Con<Text>("nivel", hud);
        jugador.money = Con<Text>("dinero", hud);
        jugador.spNone = Obj("bodega llena", hud);
        jugador.spAlm = Obj("bodega casi llena", hud);
        // Efectos comes before Rellenar so the effect fields are already set and Rellenar leaves
        // them alone.
        Efectos(jugador);
        Rellenar(jugador);
        // The ship starts disabled and inactive; it is kept for later scenes rather than shown at
        // the splash.
        jugador.enabled = false;
        nave.SetActive(false);

        GameObject camara = Obj("Camara");
        camara.SetActive(false);

        camaraB = Obj("Camara B");
        Character character = camaraB.AddComponent<Character>();
        Bases bases = camaraB.AddComponent<Bases>();
        camara sigue = camaraB.AddComponent<camara>();
        pasuMenu pausa = camaraB.AddComponent<pasuMenu>();
        PlayerMenus menus = camaraB.AddComponent<PlayerMenus>();
        character.player = jugador;
        character.inventory = bodega;
        character.character = KeyCode.C;
        // Every stat limit is 5.
        character.limVid = character.limMov = character.limDan = character.limInv = 5;
        character.limCar = character.limTen = character.limRad = character.limIm = 5;
        character.personaje = Obj("personaje", camaraB);
        foreach (string texto in new[] { "HP", "MOV", "DMG", "CAR", "INV", "TEN", "RAD", "IM", "BST", "points", "HPTop", "MOVTop", "DMGTop", "CARTop", "INVTop", "TENTop", "izq", "der" })
        {
            // Each name must match a public Text field on Character exactly, or GetField returns
            // null and the call throws.
            typeof(Character).GetField(texto).SetValue(character, Con<Text>(texto, character.personaje));
        }
        character.A = Obj("A", character.personaje);
        character.B = Obj("B", character.personaje);
        bases.panel = Obj("base", camaraB);
        sigue.jugador = nave.transform;
        sigue.altura = 30;
        sigue.tiempo = 0.1f;
        pausa.manager = manager;
        pausa.pausa = KeyCode.Escape;
        pausa.musica = altavoz;
        pausa.pause = Obj("pausa", camaraB);
        pausa.opt = Obj("opciones", pausa.pause);
        pausa.ex = Obj("salir", pausa.pause);
        pausa.mus = Con<Scrollbar>("musica", pausa.opt);
        pausa.gen = Con<Scrollbar>("general", pausa.opt);
        pausa.res = Con<Dropdown>("resolucion", pausa.opt);
        pausa.star = Con<Toggle>("estrellas", pausa.opt);
        // The pause hierarchy starts hidden, children first and then its root.
        pausa.opt.SetActive(false);
        pausa.ex.SetActive(false);
        pausa.pause.SetActive(false);
        menus.manager = manager;
        menus.abrir = KeyCode.I;
        menus.todo = Obj("menus", camaraB);
        menus.inv = Obj("inventario", menus.todo);
        menus.skills = Obj("habilidades", menus.todo);
        menus.stats = Obj("misiones", menus.todo);
        menus.i = Con<Button>("Inventario", menus.todo);
        menus.s = Con<Button>("Skills", menus.todo);
        menus.q = Con<Button>("Quests", menus.todo);
        menus.todo.SetActive(false);
        // After the explicit wiring, so only the fields still empty get blank placeholders.
        Rellenar(character);
        Rellenar(bases);
        Rellenar(pausa);
        camaraB.SetActive(false);

        Nave2 nave2 = Obj("menuNave").AddComponent<Nave2>();
        nave2.manager = manager;
        nave2.player = jugador;
        nave2.car = character;
        // The part variants are built under the player's ship, not under menuNave, and their
        // Pieza.nave is null.
        Partes(nave2, nave, null);
        Rellenar(nave2);

        // On screen the compass is over the ship.
        compass flecha = Obj("compass", nave).AddComponent<compass>();
        flecha.flecha = Obj("flecha", flecha.gameObject);

        GameObject textoNivel = Obj("textoNivel", hud);
        manager.textoNivelDisplay = Con<Text>("viaje", textoNivel);
        manager.textoRiq = Con<Text>("riqueza", textoNivel);
        manager.textoDif = Con<Text>("dificultad", textoNivel);
        textoNivel.SetActive(false);
        manager.textoNivel = textoNivel;
        manager.fade = Con<Animation>("fade", player).gameObject;
        manager.fadeNave = Con<Animation>("fadeNave", player).gameObject;
        manager.player = nave;
        manager.camara = camara;
        manager.camaraB = camaraB;
        manager.UI = hud;
        manager.pausa = pausa.pause;
        manager.main = Obj("main", player, 0, -100);
        manager.menuNave = nave2.gameObject;
        manager.flecha = flecha;
        manager.home = 1;
        // Three-slot arrays, all zeros.
        manager.dificultades = new int[3];
        manager.riqueza = new int[3];
        manager.maxMat = new int[3];
        manager.solarium = new int[3];
        manager.solariumTop = new int[3];
        manager.nombres = new[] { "tierradenadie", "sectores" };
        manager.nombresDisplay = new[] { "Tierra de nadie", "Sector 1", "Sector 2" };
        manager.volMus = 0.5f;
        Rellenar(manager);
        hud.SetActive(false);

        // Only these roots are passed, and their children go with them, e.g. Muerte under Player
        // and textoNivel under the HUD.
        foreach (GameObject g in new[] { player, nave, camara, camaraB, nave2.gameObject, hud })
        {
            UnityEngine.Object.DontDestroyOnLoad(g);
        }
    }

    static void Splash()
    {
        splash s = Obj("splash").AddComponent<splash>();
        s.manager = manager;
        s.boton = KeyCode.Return;
        s.tiempo = 3;
        // Must match a scene name registered in Construir.
        s.escena = "Menu";
        s.skip = Obj("skip", s.gameObject);
        s.skip.SetActive(false);
    }

    static void Menu()
    {
        mainMenu menu = Obj("Menu").AddComponent<mainMenu>();
        menu.res = Con<Dropdown>("resolucion", menu.gameObject);
        menu.mus = Con<Scrollbar>("musica", menu.gameObject);
        menu.gen = Con<Scrollbar>("general", menu.gameObject);
        // Both volume bars start full.
        menu.mus.value = 1;
        menu.gen.value = 1;
        menu.cargar = Con<Button>("CN", menu.gameObject);
        menu.fade = Con<Animation>("fade", menu.gameObject).gameObject;
        menu.play = Con<Animation>("jugar", menu.gameObject).gameObject;
        menu.opt = Con<Animation>("opciones", menu.gameObject).gameObject;
        menu.ex = Con<Animation>("salir", menu.gameObject).gameObject;
        menu.cre = Con<Animation>("creditos", menu.gameObject).gameObject;
        Enemigo(0, 20, true);
        Puntos("Nada", "Nada", -20, 20, 20, 20, 0, -20);

        // Ten spawn points given as x, z pairs.
        Generador(true, -30, 0, -20, 10, -10, 30, 0, 40, 10, 30, 20, 10, 30, 0, 20, -10, 0, -30, -20, -10);
    }

    /// <summary>
    /// A randomGenV2 with its own points, given as x, z pairs: in the menu, or in a sector.
    /// </summary>
    static void Generador(bool menu, params float[] xz)
    {
        randomGenV2 gen = Obj("randomGenV2").AddComponent<randomGenV2>();
        gen.menu = menu;
        gen.spawns = Transforms(Puntos("spawn", "Untagged", xz));
        // One flag per spawn point, all false at first.
        gen.spawnCheck = new bool[gen.spawns.Length];
        gen.objetos = new[] { asteroide, cumulo };
        // Seven limits, all 3.
        gen.limites = Enumerable.Repeat(3, 7).ToArray();
        gen.cants = new int[7];
    }

    static Enemigo Enemigo(float x, float z, bool menu)
    {
        GameObject nave = Obj("Enemigo", null, x, z);
        Enemigo e = nave.AddComponent<Enemigo>();
        e.menu = menu;
        // The agent is stored on the script as well as added to the ship.
        e.agent = nave.AddComponent<NavMeshAgent>();
        nave.AddComponent<Rigidbody>();
        nave.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        nave.AddComponent<AudioSource>();
        // The cannon is 1.5 units ahead of the ship in world z, as for the player.
        e.canon = Obj("canon", nave, x, z + 1.5f).transform;
        e.bullet = balaEnemiga;
        e.loot = new[] { loot };
        Partes(e, nave, e);
        Efectos(e);
        Rellenar(e);
        return e;
    }

    static void Comunes()
    {
        Puntos("Inicio", "Inicio", 0, 0);
        Obj("Viaja");
        Obj("Sol", null, 100, 100);
    }

    static cambioNivel Viaje(int nivel, float x, float z)
    {
        GameObject punto = Obj("Viaje " + nivel, null, x, z);
        punto.AddComponent<BoxCollider>().size = new Vector3(6, 4, 6);
        // Fetches the collider added on the line before, so the trigger box is 6 by 4 by 6.
        punto.GetComponent<BoxCollider>().isTrigger = true;
        cambioNivel viaje = punto.AddComponent<cambioNivel>();
        viaje.nivel = nivel;
        viaje.inter = KeyCode.E;
        return viaje;
    }

    static void TierraDeNadie()
    {
        Comunes();
        Campo();
        // Ten spawn points for the generator outside the menu.
        Generador(false, -50, 0, 50, 0, 0, 50, 0, -50, -40, 40, 40, 40, 40, -40, -40, -40, -50, 20, 50, -20);
        cambioNivel uno = Viaje(1, 0, 15);
        uno.tdn = true;
        // Each exit gets one point placed 5 units from the origin toward its own trigger.
        uno.TDNS = Puntos("TDN 1", "Untagged", 0, 5);
        cambioNivel dos = Viaje(2, 15, 0);
        dos.tdn = true;
        dos.TDNS = Puntos("TDN 2", "Untagged", 5, 0);
    }

    static void Sectores()
    {
        Comunes();
        // The sector's way back, at level 0.
        Viaje(0, 0, 15);
        // Half a unit off a whole number, so its range never equals its distance to the ship.
        Enemigo(0, 40.5f, false);
        // Four "Nada" points, one at each corner of an 80-unit square.
        Puntos("Nada", "Nada", -40, 40, 40, 40, 40, -40, -40, -40);
        Puntos("run", "run", -60, 0, 60, 0);
        Obj("compass sector", null, 10, -10).AddComponent<compass>().sector = true;

        Campo();
    }

    /// <summary>
    /// A sector's objSpawner with its four groups of points.
    /// </summary>
    static void Campo()
    {
        // Four groups of three points, one group in each quadrant, 20 to 30 units from the origin.
        objSpawner spawner = Obj("objSpawner").AddComponent<objSpawner>();
        spawner.sectA = Transforms(Puntos("A", "Untagged", -20, 20, -30, 20, -20, 30));
        spawner.sectB = Transforms(Puntos("B", "Untagged", 20, 20, 30, 20, 20, 30));
        spawner.sectC = Transforms(Puntos("C", "Untagged", -20, -20, -30, -20, -20, -30));
        spawner.sectD = Transforms(Puntos("D", "Untagged", 20, -20, 30, -20, 20, -30));
        // Five entries: one asteroid and four clusters.
        spawner.objetos = new[] { asteroide, cumulo, cumulo, cumulo, cumulo };
        spawner.cants = new int[7];
        spawner.tope = new int[7];
        // Three sets of seven caps: 4, 6 and 8.
        spawner.topesB = Enumerable.Repeat(4, 7).ToArray();
        spawner.topesM = Enumerable.Repeat(6, 7).ToArray();
        spawner.topesA = Enumerable.Repeat(8, 7).ToArray();
        spawner.topesTDN = new int[7];
    }

    /// <summary>
    /// Runs one command: wait S, press KEY, hold KEY S, click METHOD [ARG], set NAME VALUE, show.
    /// </summary>
    public static void Comando(string linea)
    {
        // Runs of spaces collapse, so a blank line gives no parts and is ignored; a command
        // missing its argument throws IndexOutOfRangeException.
        string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0)
        {
            return;
        }
        switch (p[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale.
                Host.Run(Numero(p[1]));
                break;
            case "press":
            case "hold":
                // Keys held together are joined by '+', e.g. LeftShift+W.
                KeyCode[] teclas = p[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
                Array.ForEach(teclas, Host.Hold);
                // press holds the keys for one frame, hold for the given seconds; Enum.Parse
                // throws on a key name it does not know.
                if (p[0] == "hold") Host.Run(Numero(p[2])); else Host.Frame();
                Array.ForEach(teclas, Host.Release);
                // One more frame runs after the release before the next command.
                Host.Frame();
                break;
            case "click":
                Click(p[1], p.Length > 2 ? p[2] : null);
                break;
            case "set":
                // The first active object with that name that carries a Toggle or a Scrollbar; a
                // Toggle is checked before a Scrollbar, and its value goes through bool.Parse.
                GameObject objeto = Host.Active.FirstOrDefault(g => g.name == p[1] && (g.GetComponent<Toggle>() != null || g.GetComponent<Scrollbar>() != null));
                if (objeto == null) Console.WriteLine("no active toggle or scrollbar named " + p[1]);
                else if (!(objeto.GetComponent<Toggle>()?.interactable ?? objeto.GetComponent<Scrollbar>().interactable)) Console.WriteLine(p[1] + " is not interactable");
                else if (objeto.GetComponent<Toggle>() != null) objeto.GetComponent<Toggle>().isOn = bool.Parse(p[2]);
                else objeto.GetComponent<Scrollbar>().value = Numero(p[2]);
                break;
            case "show":
                // Prints the scene, the ship's position, then each active object's text, image
                // fill and, for game scripts, position.
                Console.WriteLine("scene: " + Host.Scene);
                Console.WriteLine("ship: " + jugador.transform.position);
                foreach (GameObject g in Host.Active)
                {
                    if (g.GetComponent<Text>() != null) Console.WriteLine(g.name + ": " + g.GetComponent<Text>().text);
                    // At most two decimals, so a fill of 0.3333 prints as 0.33 and 0.5 as 0.5.
                    if (g.GetComponent<Image>() != null) Console.WriteLine(g.name + ": " + g.GetComponent<Image>().fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                    // Each object that carries one of the game's own scripts, where it is.
                    if (Host.ComponentsOf(g).Any(c => c is MonoBehaviour && c.GetType().Assembly == typeof(manager).Assembly && !(c is Outline)))
                        Console.WriteLine(g.name + " at " + g.transform.position + (g.GetComponent<Enemigo>() != null ? " vida " + g.GetComponent<Enemigo>().vida : "") + (g.GetComponent<compass>() != null ? " facing " + g.transform.forward : ""));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + p[0]);
                break;
        }
    }

    static float Numero(string texto)
    {
        return float.Parse(texto, CultureInfo.InvariantCulture);
    }

    static void Click(string metodo, string argumento)
    {
        // A button is named after the method it calls; a player can't press a disabled one.
        if (Host.Active.Any(g => g.name == metodo && g.GetComponent<Button>() != null && !g.GetComponent<Button>().interactable))
        {
            Console.WriteLine(metodo + " is not interactable");
            return;
        }
        // The first active component whose own class declares a public instance method of that
        // name is used, and no other.
        foreach (GameObject g in Host.Active)
        {
            foreach (MonoBehaviour b in Host.ComponentsOf(g).OfType<MonoBehaviour>())
            {
                MethodInfo m = b.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m == null)
                {
                    continue;
                }
                // Every parameter gets the same argument: "click f 3" passes 3 to f(int). With no
                // argument, null converts only for reference types. A value type throws
                // InvalidCastException here, outside the try.
                object[] args = m.GetParameters().Select(par => Convert.ChangeType(argumento, par.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                try
                {
                    m.Invoke(b, args);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown inside the method comes wrapped, so its inner type and
                    // message are printed and the command loop carries on.
                    Console.WriteLine("[error] " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
                // Stops after the first match, even when it failed.
                return;
            }
        }
        // Reached only when no active component declares the method.
        Console.WriteLine("no active component has " + metodo);
    }
}
