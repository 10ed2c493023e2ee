/*
 * Kills the ship by setting its health to zero, then checks the death screen, its repair and
 * new-ship options, and the base repair and camera behaviour that follow. Muere first moves the
 * sector's enemy far away, then lets one short wait show the screen. The tests set money, level
 * and remaining charges directly on the player before or between deaths. They then read back the
 * prices, the toggles and the stats.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MuerteTests : Partida
{
    /// <summary>
    /// Brings the ship to zero health and lets the death screen show.
    /// </summary>
    void Muere()
    {
        // Moved far off so the enemy takes no part while the forced death and its statistics are
        // checked.
        Busca<Enemigo>("Enemigo").transform.position = new Vector3(0, 0, 500);
        Nave.vida = 0;
        Jugar("wait 0.1");
    }

    [Fact]
    public void DeathShowsTheStatisticsAndRepairRespawnsEmpty()
    {
        NuevaPartida();
        Nave.dinero = 300;
        Nave.GetComponent<Inventario>().cantidad[1] = 9;
        Jugar("press Space", "wait 0.5");
        Muere();
        Assert.True(Nave.ded.activeSelf);
        Assert.False(Nave.canMove);
        // One shot fired and none landed gives an accuracy of 0%.
        Assert.Contains("Muertes: 1\n", Nave.retire.text);
        Assert.Contains("Disparos: 1\n", Nave.retire.text);
        Assert.Contains("Puntería: 0%", Nave.retire.text);
        // The all-money price is the whole 300 held, and [3] is the count of charges left. The
        // level repair reads 500 at level 0.
        Assert.Equal("300 Cr [3]", Nave.precioAll.text);
        Assert.Equal("500 Cr", Nave.precioLvl.text);
        Assert.False(Nave.doMePls.interactable);

        Jugar("click allMoney true", "wait 0.1");
        Assert.True(Nave.doMePls.interactable);
        // Moving the ship away first makes the repair's return to Inicio visible.
        Nave.transform.position = new Vector3(30, 0, 30);
        Jugar("click repairDead", "wait 1");
        Assert.Equal("sectores", Host.Scene);
        Assert.Equal(GameObject.Find("Inicio").transform.position.x, Nave.transform.position.x, 1);
        Assert.Equal(Nave.vidaMax, Nave.vida);
        Assert.Equal(0, Nave.dinero);
        // The repair uses one of the three charges, leaving 2. It also clears the hold and the
        // money.
        Assert.Equal(2, Nave.left);
        Assert.All(Nave.GetComponent<Inventario>().cantidad, c => Assert.Equal(0, c));
        Assert.False(Nave.ded.activeSelf);
        Assert.True(Nave.canMove);
        Assert.False(Juego.camaraB.GetComponent<Bases>().enBase);
        Jugar("wait 5");
        Assert.Equal(1, Manager.cantFixes);
    }

    [Fact]
    public void RepairOptionsFollowMoneyChargesAndLevel()
    {
        NuevaPartida();
        Nave.dinero = 50;
        Muere();
        Assert.Equal("100 Cr [3]", Nave.precioAll.text);
        // With 50 Cr the all-money price shows 100, and neither repair toggle can be picked.
        Assert.False(Nave.allTog.interactable || Nave.lvlTog.interactable);

        Nave.dinero = 2000;
        Nave.nivel = 3;
        // With no charges left, the all-money toggle stays off and locked even when clicked. The
        // level repair opens at level 3 for 1500 Cr.
        Nave.left = 0;
        Muere();
        Assert.Equal("1500 Cr", Nave.precioLvl.text);
        Assert.True(Nave.lvlTog.interactable);
        Jugar("click allMoney true", "wait 0.1");
        Assert.False(Nave.allTog.isOn || Nave.allTog.interactable);

        Nave.left = 1;
        Nave.nivel = 6;
        Jugar("click allMoney true", "wait 0.1");
        Assert.False(Nave.allTog.isOn);
        // At level 6 with 2000 Cr, the level repair leaves 500 and keeps the single charge. deds
        // counts both deaths.
        Jugar("click lvlTimesK true", "wait 0.1", "click repairDead", "wait 5");
        Assert.Equal(500, Nave.dinero);
        Assert.Equal(1, Nave.left);
        Assert.Equal(2, Manager.deds);
    }

    [Fact]
    public void ANewShipAfterDeathStartsOverWithTheMoneyLeftAndTheExtraPoints()
    {
        NuevaPartida();
        float tope = Nave.GetComponent<Inventario>().tope;
        Nave.puntos = 3;
        Jugar("click moreBoost", "click moreIman", "click moreInv");
        Nave.dinero = 900;
        Nave.nivel = 4;
        Muere();
        // At half the slider the text offers 2 extra points at 500 Cr each. At the full slider the
        // new-ship button locks.
        Jugar("set SPTog true", "click halfSP true", "wait 0.1", "set returnSPCount 0.5", "wait 0.1");
        Assert.Equal("Extra SP: 2 x 500 Cr", Nave.SPReturn.text);
        Assert.True(Nave.ship.interactable);
        Jugar("set returnSPCount 1", "wait 0.1");
        Assert.False(Nave.ship.interactable);
        Jugar("set returnSPCount 0.5", "wait 0.1", "click newShip", "wait 1");
        Assert.Equal("jugador", Host.Scene);
        // A new ship goes back through the ship menu, and the in-game camera rig stays inactive
        // until carga.
        Assert.False(Juego.camaraB.activeSelf);

        Jugar("click carga", "wait 1");
        Assert.Equal("sectores", Host.Scene);
        // 900 Cr drops to 400, and two points come back, while the level and every stat bought on
        // the old ship reset.
        Assert.Equal(400, Nave.dinero);
        Assert.Equal(2, Nave.puntos);
        Assert.Equal(0, Nave.nivel);
        Assert.Equal(Nave.vidaMax, Nave.vida);
        Assert.Equal(0, Juego.camaraB.GetComponent<Character>().vida);
        Assert.False(Nave.canBoost || Nave.iman || Nave.radar);
        // The hold cap returns to the value it had before moreInv.
        Assert.Equal(tope, Nave.GetComponent<Inventario>().tope);

        Jugar("press Space");
        // Shooting and travel still work on the new ship.
        Assert.Equal(1, Manager.disp);
        Jugar("hold W 2", "press E", "wait 1.5");
        Assert.Equal("tierradenadie", Host.Scene);
    }

    [Fact]
    public void RepairAtABaseHealsInStepsWhileTheShipWaits()
    {
        NuevaPartida();
        Nave.vida = 40;
        Jugar("click reparar", "wait 0.1");
        Assert.False(Nave.canMove);
        // After 0.1 s, health has gained between a ninth and a fifth of what was missing. For
        // example, with vidaMax 100 it lies between about 46.7 and 52.
        Assert.InRange(Nave.vida, 40 + (Nave.vidaMax - 40) / 9 - 0.01f, 40 + (Nave.vidaMax - 40) / 5 + 0.01f);
        Vector3 donde = Nave.transform.position;
        Jugar("hold W 1");
        // Holding W moves nothing while the repair runs.
        Assert.Equal(donde.z, Nave.transform.position.z, 3);
        Jugar("wait 7.5");
        Assert.Equal(Nave.vidaMax, Nave.vida);
        Assert.True(Nave.canMove);
    }

    [Fact]
    public void TheCameraFollowsTheShipSlowlyAfterARepair()
    {
        NuevaPartida();
        Transform camara = Juego.camaraB.transform;
        Jugar("hold W 2", "wait 1");
        // While flying, the camera trails at most 2 behind in z and stays at a height of 30.
        Assert.InRange(Nave.transform.position.z - camara.position.z, 0, 2);
        Assert.Equal(30, camara.position.y, 1);

        Muere();
        Nave.transform.position = new Vector3(0, 0, 200);
        Jugar("click lvlTimesK true", "wait 0.1", "click repairDead", "wait 0.3");
        // Just after the death repair the camera is still over 100 away. Within 5 s it settles 30
        // above the ship.
        Assert.True(Vector3.Distance(camara.position, Nave.transform.position) > 100);
        Jugar("wait 5");
        Assert.InRange(Vector3.Distance(camara.position, Nave.transform.position + new Vector3(0, 30, 0)), 0, 1);
    }
}
