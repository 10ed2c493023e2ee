/*
 * Runs the main menu. Start finds the manager and AudioSource on the object named Player. It fills
 * the resolution dropdown from Screen.resolutions with the current size selected, and enables the
 * load button only when manager.save is set. Every frame the two scrollbars set the music volume,
 * the global listener volume and the values stored on manager. Play, options, exit and credits
 * panels open and close through four toggles, each of which first closes any other open panel; the
 * new game and continue buttons fade out before handing control to manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
    public manager manager;
    public Dropdown res;
    Resolution[] reses;
    /// <summary>
    /// Index of the dropdown entry matching the current screen size; if no entry matches, it keeps
    /// its prior value.
    /// </summary>
    public int act;

    public GameObject fade;
    public GameObject play;
    public GameObject opt;
    public GameObject ex;
    public GameObject cre;
    /// <summary>
    /// p, o, e and c record whether the play, options, exit and credits panels are open; after any
    /// of the four toggle methods runs, at most one of them is true.
    /// </summary>
    public bool p;
    public bool o;
    public bool e;
    public bool c;

    public AudioSource musica;
    public Scrollbar mus;
    public Scrollbar gen;
    public Button cargar;

    void Start()
    {
        manager = GameObject.Find("Player").GetComponent<manager>();
        musica = GameObject.Find("Player").GetComponent<AudioSource>();
        reses = Screen.resolutions;
        res.ClearOptions();
        cargar.interactable = manager.save;
        
        System.Collections.Generic.List<string> options = new System.Collections.Generic.List<string>();

        for (int i = 0; i < reses.Length; i++)
        {
            string option = reses[i].width + " x " + reses[i].height;
            options.Add(option);

            // Width and height must both match. With entries 1280 x 720 and 1920 x 1080 and a 1920
            // x 1080 screen, act becomes 1; when several entries share a size, the last one wins
            // because the loop keeps going.
            if (reses[i].width == Screen.currentResolution.width)
            {
                if (reses[i].height == Screen.currentResolution.height)
                {
                    act = i;
                }
            }
        }
        res.AddOptions(options);
        res.value = act;

    }

    void Update()
    {
        // Music volume is the music scrollbar scaled by manager.volMus, so 0.5 and 0.8 give 0.4;
        // the general scrollbar scales that again through AudioListener.volume.
        musica.volume = mus.value * manager.volMus;
        manager.volumen = mus.value;
        manager.volumenGen = gen.value;
        AudioListener.volume = gen.value;
    }

    public void resolution(int cosoRes)
    {
        // cosoRes is a dropdown index, valid because the options were built from reses in the same
        // order; the current fullscreen state is kept.
        Screen.SetResolution(reses[cosoRes].width, reses[cosoRes].height, Screen.fullScreen);
    }

    public void calidad(int cosoCal)
    {
        QualitySettings.SetQualityLevel(cosoCal);
    }

    public void pantComp(bool coso)
    {
        Screen.fullScreen = coso;
    }

    public void starNest(bool coso)
    {
        manager.starnest = coso;
    }

    /// <summary>
    /// Closes any other open panel, then plays playIn or playOut depending on p and flips it.
    /// </summary>
    public void Jugar()
    {
        if (o){
            opt.GetComponent<Animation>().Play("optOut");
            o = !o;
        }
        if (c){
            cre.GetComponent<Animation>().Play("credOut");
            c = !c;
        }
        if (e){
            ex.GetComponent<Animation>().Play("exOut");
            e = !e;
        }
        if (p){
            play.GetComponent<Animation>().Play("playOut");
        }else{
            play.GetComponent<Animation>().Play("playIn");
        }
        p = !p;
    }

    public void Opciones()
    {
        if (p){
            play.GetComponent<Animation>().Play("playOut");
            p = !p;
        }
        if (c){
            cre.GetComponent<Animation>().Play("credOut");
            c = !c;
        }
        if (e){
            ex.GetComponent<Animation>().Play("exOut");
            e = !e;
        }
        if (o){
            opt.GetComponent<Animation>().Play("optOut");
        }else{
            opt.GetComponent<Animation>().Play("optIn");
        }
        o = !o;
    }
    public void Creds()
    {
        if (p){
            play.GetComponent<Animation>().Play("playOut");
            p = !p;
        }
        if (o){
            opt.GetComponent<Animation>().Play("optOut");
            o = !o;
        }
        if (e){
            ex.GetComponent<Animation>().Play("exOut");
            e = !e;
        }
        if (c){
            cre.GetComponent<Animation>().Play("credOut");
        }else{
            cre.GetComponent<Animation>().Play("credIn");
        }
        c = !c;
    }
    public void exit()
    {
        if (p){
            play.GetComponent<Animation>().Play("playOut");
            p = !p;
        }
        if (o){
            opt.GetComponent<Animation>().Play("optOut");
            o = !o;
        }
        if (c){
            cre.GetComponent<Animation>().Play("credOut");
            c = !c;
        }
        if (e){
            ex.GetComponent<Animation>().Play("exOut");
        }else{
            ex.GetComponent<Animation>().Play("exIn");
        }
        e = !e;
    }

    /// <summary>
    /// Hides the ship's smoke and spark effects and the game UI, then after the fade delay
    /// manager.stato starts a new game.
    /// </summary>
    public void NG()
    {
        fade.GetComponent<Animation>().Play("fullFade");
        manager.player.GetComponent<Jugador>().humoObjA.SetActive(false);
        manager.player.GetComponent<Jugador>().sparksObjA.SetActive(false);
        manager.player.GetComponent<Jugador>().humoObjB.SetActive(false);
        manager.player.GetComponent<Jugador>().sparksObjB.SetActive(false);
        manager.UI.SetActive(false);
        StartCoroutine(newGame());
    }

    public void CN()
    {
        fade.GetComponent<Animation>().Play("fullFade");
        StartCoroutine(cargarJuego());
    }

    IEnumerator newGame()
    {
        // Waits half a second of scaled time while the fade plays before the scene changes.
        yield return new WaitForSeconds(0.5f);
        manager.stato();
    }

    IEnumerator cargarJuego()
    {
        yield return new WaitForSeconds(0.5f);
        manager.carga();
    }

    public void Bye()
    {
        Application.Quit();
    }
}
