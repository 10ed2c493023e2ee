/*
 * Waits tiempo seconds, then sets manager.visto and loads escena. When visto is already true, a
 * skip object appears and releasing boton loads escena at once.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic; using UnityEngine.SceneManagement;
public class splash : MonoBehaviour {
	public GameObject skip;
	public manager manager;
	public KeyCode boton;
	public float tiempo;
	public string escena;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(cambio());
		// Checked once at Start, so skip stays hidden on a first viewing.
		if(manager.visto == true){ skip.SetActive(true); }
	}
	
	// Update is called once per frame
	void Update () {
		if(manager.visto == true){ if(Input.GetKeyUp(boton)){ SceneManager.LoadScene(escena); } }
	}
	IEnumerator cambio () {
		yield return new WaitForSeconds(tiempo);
		manager.visto = true;
		SceneManager.LoadScene(escena);
	}
}
