/*
 * On Start, blocks a random share of spawn points, then places random prefabs on free points under
 * per-material caps. Difficulty is riqueza for the current sector, or a random 2–9 when menu is
 * set; higher difficulty blocks fewer points. Each limites entry grows by either 0 or the
 * difficulty.
 */
using UnityEngine; using System.Collections; public class randomGenV2 : MonoBehaviour {
	public bool menu;
	public Transform[] spawns;
	public bool[] spawnCheck;
	public GameObject[] objetos;
	public manager manager;
	public int[] limites;
	public int[] cants;

	// Use this for initialization
	void Start () {
		int random = 0;
		int dific = 0;
		if(menu == false){ manager = GameObject.Find("Player").GetComponent<manager>();
			dific = manager.riqueza[manager.sectorActual];
		} else { dific = Random.Range(2, 10); }
		// With 20 points at difficulty 3, Range(6, 12) blocks 6–11 points; at 8 or more it is
		// Range(4, 6), so 4–5.
		if(dific < 4){ random = Random.Range((int)(spawnCheck.Length * .3f), (int)(spawnCheck.Length * .6f)); }
		if(dific >= 4 && dific < 8){ random = Random.Range((int)(spawnCheck.Length * .2f), (int)(spawnCheck.Length * .5f)); }
		if(dific >= 8){ random = Random.Range((int)(spawnCheck.Length * .2f), (int)(spawnCheck.Length * .3f)); }
		for(int i = 0; i < random; i++){
			int dest = Random.Range(0, spawnCheck.Length);
			// spawnCheck and spawns are indexed together, so they need equal lengths.
			while(spawnCheck[dest] == true){ dest = Random.Range(0, spawns.Length); }
			spawnCheck[dest] = true;
		}
		for (int i = 0; i < limites.Length; i++) { limites[i] += Random.Range(0, 2) * dific; }
		for(int i = 0; i < spawns.Length; i++){
			// Placing stops once no free point is left; otherwise this loops until it finds one.
			if(System.Array.IndexOf(spawnCheck, false) < 0){ break; }
			int dest = Random.Range(0, spawns.Length);
			while(spawnCheck[dest] == true){ dest = Random.Range(0, spawns.Length); }
			random = Random.Range(0, objetos.Length);
			int mat = Random.Range(0, 7);
			// If the material is over its cap, the point stays free and this pass is used up, so
			// fewer than spawns.Length objects may appear.
			if(cants[mat] < limites[mat]){
				spawnCheck[dest] = true;
				GameObject ast = Instantiate(objetos[random], spawns[dest].position, spawns[dest].rotation);
				if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
				cants[mat] += random;
			}
		}
	}
}
