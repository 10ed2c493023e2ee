/*
 * Spawns a random asteroid prefab at each pos transform and hands this object's mat value to every
 * spawned Asteroide; asts needs one slot per pos.
 */
using UnityEngine;

public class multAst : MonoBehaviour {
	public int mat;
	public GameObject[] asteroides;
	public Transform[] pos;
	public Asteroide[] asts;

	public void Start () {
		for (int i = 0; i < pos.Length; i++)
		{
			GameObject ast = Instantiate(asteroides[Random.Range(0, asteroides.Length)], pos[i].position, pos[i].rotation);
			asts[i] = ast.GetComponent<Asteroide>();
		}
		for (int i = 0; i < asts.Length; i++)
		{
			asts[i].mat = mat;
		}
	}
}
