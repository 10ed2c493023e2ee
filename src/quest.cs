/*
 * Holds two integers, cantidad and objeto, with no behavior.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; public class quest : MonoBehaviour {
	public int cantidad;
	public int objeto;
}
