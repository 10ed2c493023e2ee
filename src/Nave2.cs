using UnityEngine;

/// <summary>
/// Ship menu. azar picks one part and one colour for each group of the player's ship and records
/// them in manager; letsGo shows what manager records and gives the player the stats of that ship.
/// </summary>
public class Nave2 : MonoBehaviour
{
    public manager manager;
    public Jugador player;
    public Character car;
    public GameObject UI;
    public GameObject[] piezasVid;
    public GameObject[] vidrio;
    public Material[] vidrios;

    public GameObject[] piezasAla;

    public GameObject[] piezasCanon;

    public GameObject[] cuerpo;
    public Material[] cuerpos;

    public GameObject[] piezasThr;
    public GameObject[] thrust;
    public Material[] thrusts;
    public GameObject[] piezasDet;
    public GameObject[] detail;
    public Material[] details;

    public void azar()
    {
        manager.vidrCol = Random.Range(0, vidrios.Length);
        manager.mainCol = Random.Range(0, cuerpos.Length);
        manager.thrCol = Random.Range(0, thrusts.Length);
        manager.detaCol = Random.Range(0, details.Length);
        manager.vidr = Random.Range(0, piezasVid.Length);
        manager.al = Random.Range(0, piezasAla.Length);
        manager.thru = Random.Range(0, piezasThr.Length);
        manager.deta = Random.Range(0, piezasDet.Length);
        manager.cano = Random.Range(0, piezasCanon.Length);
        // Written where loadMe reads them back, so the ship chosen here is the one that is saved.
        PlayerPrefs.SetInt("vidrCol", manager.vidrCol);
        PlayerPrefs.SetInt("mainCol", manager.mainCol);
        PlayerPrefs.SetInt("thrCol", manager.thrCol);
        PlayerPrefs.SetInt("detaCol", manager.detaCol);
        PlayerPrefs.SetInt("vidr", manager.vidr);
        PlayerPrefs.SetInt("al", manager.al);
        PlayerPrefs.SetInt("thru", manager.thru);
        PlayerPrefs.SetInt("deta", manager.deta);
        PlayerPrefs.SetInt("cano", manager.cano);
        muestra();
    }

    public void letsGo()
    {
        muestra();
        // Every ship gets the stats of its shown parts; loadMe has taken back what the points of
        // the ship before gave, so loading twice stacks nothing.
        player.restart();
        piezasVid[manager.vidr].GetComponent<Pieza>().Activame2();
        piezasAla[manager.al].GetComponent<Pieza>().Activame2();
        piezasCanon[manager.cano].GetComponent<Pieza>().Activame2();
        piezasThr[manager.thru].GetComponent<Pieza>().Activame2();
        piezasDet[manager.deta].GetComponent<Pieza>().Activame2();
        // A new ship (after niuShip, or with no save yet) starts over with no points spent, away
        // from any base.
        if (manager.restart || !manager.save)
        {
            player.lvlRestart();
            car.vida = 0;
            car.movimiento = 0;
            car.dano = 0;
            car.inventario = 0;
            car.tenacidad = 0;
            car.carisma = 0;
            car.radar = 0;
            car.iman = 0;
            car.boost = 0;
            player.vida = player.vidaMax;
            player.dinero = manager.moneyLeft;
            if (manager.extra)
            {
                player.puntos += manager.extraSP;
            }
            car.GetComponent<Bases>().enBase = false;
            manager.restart = false;
        }
        else
        {
            // A loaded ship keeps its saved health, level and points, and gets what each spent
            // point's more* gives; the radar range is the one loadMe sets.
            player.vida = manager.vida;
            player.vidaMax = manager.vidaMax;
            player.exp = manager.exp;
            player.expMax = manager.expMax;
            player.nivel = manager.niv;
            player.puntos = (int)manager.puntos;
            player.dano += car.dano;
            player.acel += car.movimiento * .05f;
            player.velGiro += car.movimiento * .1f;
            player.maxSpeed += car.movimiento * .1f;
            car.inventory.tope += car.inventario * 5;
            player.tenacidad += car.tenacidad * 2;
            player.carisma += car.carisma;
            player.radar = car.radar != 0;
            player.iman = car.iman != 0;
            player.distIm += car.iman * 2;
            player.timeIman += car.iman;
            player.canBoost = car.boost != 0;
        }
    }

    void muestra()
    {
        colorea(vidrio, vidrios[manager.vidrCol]);
        colorea(cuerpo, cuerpos[manager.mainCol]);
        colorea(thrust, thrusts[manager.thrCol]);
        colorea(detail, details[manager.detaCol]);
        elige(piezasVid, manager.vidr);
        elige(piezasAla, manager.al);
        elige(piezasCanon, manager.cano);
        elige(piezasThr, manager.thru);
        elige(piezasDet, manager.deta);
    }

    void colorea(GameObject[] grupo, Material material)
    {
        for (int i = 0; i < grupo.Length; i++)
        {
            grupo[i].GetComponent<MeshRenderer>().material = material;
        }
    }

    void elige(GameObject[] piezas, int cual)
    {
        for (int i = 0; i < piezas.Length; i++)
        {
            piezas[i].SetActive(i == cual);
        }
    }
}
