using UnityEngine;

/// <summary>
/// Bullet. A player's bullet counts its shot and hurts enemies and asteroids, counting a hit on an
/// enemy; an enemy's bullet hurts the player, less tenacidad per cent. It goes on after a hit.
/// </summary>
public class Bala : MonoBehaviour
{
    public int dano;
    public bool player;

    void Start()
    {
        if (player)
        {
            GameObject.Find("Player").GetComponent<manager>().disp += 1;
        }
    }

    void OnTriggerEnter(Collider otro)
    {
        if (player)
        {
            if (otro.GetComponent<Enemigo>() != null)
            {
                otro.GetComponent<Enemigo>().vida -= dano;
                GameObject.Find("Player").GetComponent<manager>().acu += 1;
            }
            if (otro.GetComponent<Asteroide>() != null)
            {
                otro.GetComponent<Asteroide>().vida -= dano;
            }
        }
        else if (otro.CompareTag("Jugador"))
        {
            Jugador jugador = otro.GetComponent<Jugador>();
            jugador.vida -= dano - dano * jugador.tenacidad / 100;
        }
    }
}
