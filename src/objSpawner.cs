/*
 * Fills four groups of spawn points with prefabs when Start runs, choosing the prefab and a
 * material 0–6 by the current sector's riqueza value, read from the manager on the object named
 * Player. Each group is walked in turn with the same banded logic. The chosen prefab index doubles
 * as the amount added to that material's running count in cants, and that count is checked against
 * the band's per-material limit array. cants is zeroed between groups so each group gets its own
 * budget, while tope keeps counting placements across all four groups. A prefab with a nonzero
 * index gets its multAst component's mat set to the chosen material.
 */
using UnityEngine; using System.Collections; public class objSpawner : MonoBehaviour {
	public manager manager;
	public Transform[] sectA, sectB, sectC, sectD;
	public GameObject[] objetos;
	public int[] cants;
	public int[] tope;
	public int[] topesB;
	public int[] topesM;
	public int[] topesA;
	public int[] topesTDN;

	public int random;
	public int mat;

	// Use this for initialization
	public void Start () { manager = GameObject.Find("Player").GetComponent<manager>();
		// Each point gets at most one prefab, because the bands below don't overlap; a point whose
		// material is already over its cap stays empty, with no retry.
		for(int i = 0; i < sectA.Length; i++){
			// Bands: below 5 uses the weighted roll and topesB; 5–6 picks uniformly and checks
			// topesM; 7–9 and exactly 10 both pick uniformly and check topesA; a value above 10
			// matches no band and leaves the point empty.
			if(manager.riqueza[manager.sectorActual] < 5){
				// Weighted roll over 0–99: under 50 gives index 0, 50–69 gives 1 or 2, 70–89 gives
				// 2 or 3, and 90 or more always gives 4 because the int max of Random.Range is
				// exclusive. Index 0 comes up 50%, index 2 20%, and 1, 3 and 4 10% each, so
				// objetos needs at least five entries.
				int myRandom = Random.Range(0, 100);
				if(myRandom < 50){ random = 0; }
				if(myRandom >= 50 && myRandom < 70){ random = Random.Range(1, 3); }
				if(myRandom >= 70 && myRandom < 90){ random = Random.Range(2, 4); }
				if(myRandom >= 90){ random = Random.Range(4, 5); }
				// Material is 0–6, so cants, tope and every limit array need at least seven
				// entries.
				mat = Random.Range(0, 7);
				// The test is <=, so a count can pass its cap: with topesB[mat] at 5 and
				// cants[mat] at 5, a roll of 4 is still placed and the count reaches 9.
				if(cants[mat] <= topesB[mat]){
					GameObject ast = Instantiate(objetos[random], sectA[i].position, sectA[i].rotation);
					// Index 0 is handled as a prefab without multAst; every other prefab needs
					// that component for this assignment to succeed.
					if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
					// The prefab index is the weight added, so index 0 adds nothing to cants,
					// while tope still counts it as one placement.
					cants[mat] += random;
					tope[mat] += 1;
				}
			}
			if(manager.riqueza[manager.sectorActual] >= 5 && manager.riqueza[manager.sectorActual] <= 6){
					// Uniform over every prefab, so in this band the index range follows
					// objetos.Length.
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesM[mat]){
						GameObject ast = Instantiate(objetos[random], sectA[i].position, sectA[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			if(manager.riqueza[manager.sectorActual] > 6 && manager.riqueza[manager.sectorActual] < 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectA[i].position, sectA[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			// Exactly 10 runs the same steps as 7–9, also against topesA.
			if(manager.riqueza[manager.sectorActual] == 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectA[i].position, sectA[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
			}
		}
		// Zeroing here gives sectB a fresh budget. cants is not cleared before sectA, so the first
		// group starts from whatever the array already held, and sectD's totals remain after
		// Start.
		for(int i = 0; i < cants.Length; i++){
			cants[i] = 0;
		}
		// Same band logic as sectA, applied to sectB's points.
		for(int i = 0; i < sectB.Length; i++){
			if(manager.riqueza[manager.sectorActual] < 5){
				int myRandom = Random.Range(0, 100);
				if(myRandom < 50){ random = 0; }
				if(myRandom >= 50 && myRandom < 70){ random = Random.Range(1, 3); }
				if(myRandom >= 70 && myRandom < 90){ random = Random.Range(2, 4); }
				if(myRandom >= 90){ random = Random.Range(4, 5); }
				mat = Random.Range(0, 7);
				if(cants[mat] <= topesB[mat]){
					GameObject ast = Instantiate(objetos[random], sectB[i].position, sectB[i].rotation);
					if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
					cants[mat] += random;
					tope[mat] += 1;
				}
			}
			if(manager.riqueza[manager.sectorActual] >= 5 && manager.riqueza[manager.sectorActual] <= 6){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesM[mat]){
						GameObject ast = Instantiate(objetos[random], sectB[i].position, sectB[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			if(manager.riqueza[manager.sectorActual] > 6 && manager.riqueza[manager.sectorActual] < 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectB[i].position, sectB[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			if(manager.riqueza[manager.sectorActual] == 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectB[i].position, sectB[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
			}
		}
		for(int i = 0; i < cants.Length; i++){
			cants[i] = 0;
		}
		// Same band logic again for sectC, starting from zeroed counts.
		for(int i = 0; i < sectC.Length; i++){
			if(manager.riqueza[manager.sectorActual] < 5){
				int myRandom = Random.Range(0, 100);
				if(myRandom < 50){ random = 0; }
				if(myRandom >= 50 && myRandom < 70){ random = Random.Range(1, 3); }
				if(myRandom >= 70 && myRandom < 90){ random = Random.Range(2, 4); }
				if(myRandom >= 90){ random = Random.Range(4, 5); }
				mat = Random.Range(0, 7);
				if(cants[mat] <= topesB[mat]){
					GameObject ast = Instantiate(objetos[random], sectC[i].position, sectC[i].rotation);
					if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
					cants[mat] += random;
					tope[mat] += 1;
				}
			}
			if(manager.riqueza[manager.sectorActual] >= 5 && manager.riqueza[manager.sectorActual] <= 6){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesM[mat]){
						GameObject ast = Instantiate(objetos[random], sectC[i].position, sectC[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			if(manager.riqueza[manager.sectorActual] > 6 && manager.riqueza[manager.sectorActual] < 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectC[i].position, sectC[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			if(manager.riqueza[manager.sectorActual] == 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectC[i].position, sectC[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
			}
		}
		for(int i = 0; i < cants.Length; i++){
			cants[i] = 0;
		}
		// Last group, sectD; its counts are not reset afterwards.
		for(int i = 0; i < sectD.Length; i++){
			if(manager.riqueza[manager.sectorActual] < 5){
				int myRandom = Random.Range(0, 100);
				if(myRandom < 50){ random = 0; }
				if(myRandom >= 50 && myRandom < 70){ random = Random.Range(1, 3); }
				if(myRandom >= 70 && myRandom < 90){ random = Random.Range(2, 4); }
				if(myRandom >= 90){ random = Random.Range(4, 5); }
				mat = Random.Range(0, 7);
				if(cants[mat] <= topesB[mat]){
					GameObject ast = Instantiate(objetos[random], sectD[i].position, sectD[i].rotation);
					if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
					cants[mat] += random;
					tope[mat] += 1;
				}
			}
			if(manager.riqueza[manager.sectorActual] >= 5 && manager.riqueza[manager.sectorActual] <= 6){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesM[mat]){
						GameObject ast = Instantiate(objetos[random], sectD[i].position, sectD[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			if(manager.riqueza[manager.sectorActual] > 6 && manager.riqueza[manager.sectorActual] < 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectD[i].position, sectD[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
				
			}
			if(manager.riqueza[manager.sectorActual] == 10){
					random = Random.Range(0, objetos.Length);
					mat = Random.Range(0, 7);
					if(cants[mat] <= topesA[mat]){
						GameObject ast = Instantiate(objetos[random], sectD[i].position, sectD[i].rotation);
						if(random != 0){ ast.GetComponent<multAst>().mat = mat; }
						cants[mat] += random;
						tope[mat] += 1;
					}
			}
		}
	}
}
