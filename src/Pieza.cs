/*
 * Adds stat bonuses to the player each time Activame2 runs, so repeated calls stack, with trn
 * counting double.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; public class Pieza : MonoBehaviour {
	public Enemigo nave;
	public float disparo;
	public Jugador player;
	public int hp, dmg, spd, trn;
	public float rof;

	public void activa(){ nave.time = disparo; }
	public void Activame2 () {
		player.vidaMax += hp;
		player.dano += dmg;
		player.acel += spd;
		player.espera += rof;
		player.velGiro += trn * 2;
	}
}
