/*
 * Runs the pause menu. It applies volume sliders every frame, toggles pause with the pausa key,
 * and fills a resolution dropdown from Screen.resolutions. Pausing closes the player menu and
 * Bases and sets timeScale to 0. Unpausing also hides the options and exit sub-panels, which Opt
 * and Exs keep mutually exclusive.
 */
using UnityEngine; using System.Collections; using UnityEngine.UI; using System.Collections.Generic; using UnityEngine.SceneManagement;
public class pasuMenu : MonoBehaviour {
	public manager manager;
	public Dropdown res;
	public Toggle star;
	private Resolution[] reses;
	public int act;
	public GameObject pause;
	public GameObject opt;
	public GameObject ex;
	public KeyCode pausa;
	public bool es;
	public bool o;
	public bool e;
	public AudioSource musica;
	public Scrollbar mus;
	public Scrollbar gen;
	public void Opt () { if(e){ ex.SetActive(false); e = false; }
		if(o){ opt.SetActive(false); }
		else{ opt.SetActive(true); }
		o =! o; }
	public void Exs () { if(o){ opt.SetActive(false); o = false; }
		if(e){ ex.SetActive(false); }
		else{ ex.SetActive(true); }
		e =! e; }
	// Use this for initialization
	void Start () {

		manager = GameObject.Find("Player").GetComponent<manager>(); mus.value = manager.volumen; gen.value = manager.volumenGen;

		reses = Screen.resolutions;
		res.ClearOptions();

		List<string> options = new List<string>();

		for(int i = 0; i < reses.Length; i++){
			string option = reses[i].width + " x " + reses[i].height;
			options.Add(option);
			// act ends as the last entry whose width and height match the current resolution, so
			// modes that differ only in refresh rate resolve to the later one; with no match it
			// keeps its earlier value.
			if(reses[i].width == Screen.currentResolution.width){
				if(reses[i].height == Screen.currentResolution.height){
					act = i;
				}
			}
		}
		res.AddOptions(options);
		res.value = act;

		if(manager.starnest){ star.isOn = true; }
		else{ star.isOn = false; }
	}
	public void resolution (int cosoRes) {
		// cosoRes indexes the reses array built in Start, so dropdown positions and modes line up,
		// and the current fullscreen state is kept.
		Screen.SetResolution(reses[cosoRes].width, reses[cosoRes].height, Screen.fullScreen); }
	public void calidad (int cosoCal) {
		QualitySettings.SetQualityLevel(cosoCal); }
	public void pantComp (bool coso) {
		Screen.fullScreen = coso; }
	public void starNest (bool coso) {
		manager.starnest = coso; }
	// Update is called once per frame
	void Update () {
		// Music volume is the slider times manager.volMus: a slider at 0.5 with volMus 0.8 gives
		// 0.4.
		musica.volume = mus.value * manager.volMus; AudioListener.volume = gen.value; if(Input.GetKeyUp(pausa)){
			if(es == false){
				manager.camaraB.GetComponent<PlayerMenus>().Salir();
				manager.camaraB.GetComponent<Bases>().cierra();
				manager.UI.SetActive(false);
				pause.SetActive(true);					
				Time.timeScale = 0;
				es = true;
			} else {
				if(e){
					ex.SetActive(false);
					e = false;
				}
				if(o){
					opt.SetActive(false);
					o = false;
				}
				manager.UI.SetActive(true);
				pause.SetActive(false);
				Time.timeScale = 1;
				es = false;
			}
		}
	}
	public void exitMe () {
		if(e){
			ex.SetActive(false);
			e = false;
		}
		if(o){
			opt.SetActive(false);
			o = false;
		}
		manager.UI.SetActive(true);
		pause.SetActive(false);
		Time.timeScale = 1;
		es = false;
	}
	public void salte () { manager.guarda();
		// exitMe restores timeScale to 1 first, since WaitForSeconds counts scaled time and would
		// never finish at 0.
		exitMe();
		StartCoroutine(exit()); }
	IEnumerator exit(){
		manager.fade.GetComponent<Animation>().Play("fullFade");
		yield return new WaitForSeconds(0.5f);
		Application.Quit();
	}
}
