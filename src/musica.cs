/*
 * Picks music by scene. Loading Menu always restarts the menu playlist; loading tierradenadie or
 * sectores starts the background playlist only when can is false, so moving between those two
 * scenes leaves it running. playMe plays a random clip, waits its listed length and then starts
 * itself again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class musica : MonoBehaviour {

	public AudioClip[] menu;
	/// <summary>
	/// menuTimes[i] is the wait in whole seconds for menu[i]; backgroundTimes pairs with background
	/// the same way.
	/// </summary>
	public int[] menuTimes;
	public AudioClip[] background;
	public int[] backgroundTimes;
	public AudioSource repr;
	public bool inMenu;
	public bool can;

	void OnLevelWasLoaded() {
		Debug.Log("New Level");
		Scene escenaA = SceneManager.GetActiveScene();
        string loQue = escenaA.name;
        if (loQue == "Menu"){
			can = false;
			inMenu = true;
			StopAllCoroutines();
			StartCoroutine(playMe());
		}
		if (loQue == "tierradenadie" || loQue == "sectores"){
			if(!can){
				inMenu = false;
				StopAllCoroutines();
				StartCoroutine(playMe());
				can = true;
			}
		}

	}

	IEnumerator playMe(){
		// Stop only halts clips started by PlayOneShot; OnLevelWasLoaded stops the waiting loop
		// before it starts a new one.
		repr.Stop();
		if(inMenu){
			int random = Random.Range(0, menu.Length);
			repr.PlayOneShot(menu[random]);
			yield return new WaitForSeconds(menuTimes[random]);
			StartCoroutine(playMe());
		}else{
			int random = Random.Range(0, background.Length);
			repr.PlayOneShot(background[random]);
			yield return new WaitForSeconds(backgroundTimes[random]);
			StartCoroutine(playMe());
		}
	}
}
