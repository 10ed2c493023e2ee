/*
 * Opens and closes a full-screen player menu with the abrir key and switches it between inventory,
 * skills and stats tabs. The key does nothing while the pause menu on manager.camaraB reports es
 * as true. Opening first closes the Bases menu and hides the main HUD. The flags sk, st and iv
 * record the tab on show, and that tab's button is made non-interactable.
 */
using UnityEngine; using System.Collections; using UnityEngine.UI;
public class PlayerMenus : MonoBehaviour {
	public manager manager;
	public KeyCode abrir;
	public bool sk;
	public bool st;
	public bool iv;
	public bool open;
	public GameObject skills;
	public GameObject stats;
	public GameObject inv;
	public GameObject todo;

	public Button s;
	public Button q;
	public Button i;

	void Update () {
		if(Input.GetKeyUp(abrir)){ if(manager.camaraB.GetComponent<pasuMenu>().es == false){
				// Opening always starts on the inventory tab, whatever was showing when the menu
				// last closed.
				if(open == false){
					manager.camaraB.GetComponent<Bases>().cierra();
					manager.UI.SetActive(false);
					s.interactable = true;
					q.interactable = true;
					i.interactable = false;
					skills.SetActive(false);
					stats.SetActive(false);
					sk = false;
					st = false;
					todo.SetActive(true);
					inv.SetActive(true);
					open = true;
					iv = true;
				} else {
					// Same steps as Salir; the tab flags are left as they were, since the next
					// open resets them.
					manager.UI.SetActive(true);
					todo.SetActive(false);
					open = false;
				}
			}
		}
	}
	public void Salir () {
		manager.UI.SetActive(true);
		todo.SetActive(false);
		open = false;
	}
	public void Inventario () {
		if(sk){ skills.SetActive(false); sk = false; s.interactable = true; }
		if(st){ stats.SetActive(false); st = false; q.interactable = true; }
		inv.SetActive(true);
		iv = true;
		i.interactable = false;
	}
	public void Skills () {
		if(iv){ inv.SetActive(false); iv = false; i.interactable = true; }
		if(st){ stats.SetActive(false); st = false; q.interactable = true; }
		skills.SetActive(true);
		sk = true;
		s.interactable = false;
	}
	public void Quests () {
		if(sk){ skills.SetActive(false); sk = false; s.interactable = true; }
		if(iv){ inv.SetActive(false); iv = false; i.interactable = true; }
		stats.SetActive(true);
		st = true;
		q.interactable = false;
	}
}
