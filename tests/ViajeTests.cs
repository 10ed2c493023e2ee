/*
 * Moves the ship onto named travel points, then checks the travel prompt, the sector change and
 * where the ship lands. Cruza places the ship on a point, zeroes its velocity and presses E.
 * Dentro moves the ship out and back in so the point registers a new entry, then reads the shown
 * texts. Sector richness and danger are set in the manager between crossings so that each band's
 * label gets checked.
 */
using UnityEngine;
using Xunit;

public class ViajeTests : Partida
{
    /// <summary>
    /// Stops the ship inside the named travel point and presses the interact key there.
    /// </summary>
    string Cruza(string punto)
    {
        Nave.transform.position = GameObject.Find(punto).transform.position;
        // Zeroed so the ship stays inside the point during the interact and the fade.
        Nave.player.velocity = Vector3.zero;
        return Jugar("press E", "wait 1.5");
    }

    /// <summary>
    /// What the travel text says with the ship inside the named travel point.
    /// </summary>
    string Dentro(string punto)
    {
        // Going out first makes the return count as a fresh entry into the point.
        Nave.transform.position = new Vector3(0, 0, -50);
        Jugar("wait 0.1");
        Nave.transform.position = GameObject.Find(punto).transform.position;
        return Jugar("wait 0.1", "show");
    }

    [Fact]
    public void TravelPointsShowTheSectorAndTakeTheShipThere()
    {
        NuevaPartida();
        string texto = Jugar("hold W 2", "show");
        Assert.Contains("viaje: Presiona E para viajar a Tierra de nadie", texto);
        Assert.Contains("riqueza: Riqueza: Alta", texto);
        Assert.Contains("dificultad: Dificultad: Alta", texto);
        Nave.player.velocity = Vector3.zero;
        Assert.Contains("fade: fullFade", Jugar("press E", "wait 1.5"));
        Assert.Equal("tierradenadie", Host.Scene);
        Assert.Equal(0, Manager.sectorActual);
        // Sector 0 is reached from the home sector at TDN 1. From Viaje 0 in sector 2 the ship
        // arrives at TDN 2.
        Assert.Equal(GameObject.Find("TDN 1").transform.position, Nave.transform.position);

        Cruza("Viaje 2");
        Assert.Equal("sectores", Host.Scene);
        Assert.Equal(2, Manager.sectorActual);
        Assert.Equal(GameObject.Find("Inicio").transform.position, Nave.transform.position);
        Cruza("Viaje 0");
        Assert.Equal(GameObject.Find("TDN 2").transform.position, Nave.transform.position);

        // Crossing still works with enBase set.
        Juego.camaraB.GetComponent<Bases>().enBase = true;
        Cruza("Viaje 1");
        Assert.Equal("tierradenadie", Host.Scene);
    }

    [Fact]
    public void WealthAndDangerReadInBands()
    {
        NuevaPartida();
        Manager.riqueza[1] = 3;
        Manager.dificultades[1] = 1;
        Manager.riqueza[2] = 7;
        Manager.dificultades[2] = 3;
        Cruza("Viaje 0");
        // Richness 3 reads Baja, 4 and 7 read Media, and 8 reads Alta. Danger 1 reads Baja, 2 and
        // 3 read Media, and 4 reads Alta.
        Assert.Contains("Riqueza: Baja\ndificultad: Dificultad: Baja", Dentro("Viaje 1"));
        Assert.Contains("Riqueza: Media\ndificultad: Dificultad: Media", Dentro("Viaje 2"));
        Manager.riqueza[1] = 4;
        Manager.riqueza[2] = 8;
        Manager.dificultades[1] = 2;
        Manager.dificultades[2] = 4;
        // Crossing out and back in lets the travel points read the new values.
        Cruza("Viaje 1");
        Cruza("Viaje 0");
        Assert.Contains("Riqueza: Media\ndificultad: Dificultad: Media", Dentro("Viaje 1"));
        Assert.Contains("Riqueza: Alta\ndificultad: Dificultad: Alta", Dentro("Viaje 2"));
    }

    [Fact]
    public void TheCompassPointsHomeInSectorZeroAndTheSectorCompassAtTheShip()
    {
        NuevaPartida();
        compass flecha = Manager.flecha;
        Assert.False(flecha.flecha.activeSelf);
        Transform sector = GameObject.Find("compass sector").transform;
        Vector3 haciaNave = Nave.transform.position - sector.position;
        // In the home sector, the sector compass faces the ship within 1 degree, and the home
        // arrow is hidden until sector 0.
        Assert.True(Vector3.Angle(sector.forward, haciaNave) < 1);

        Cruza("Viaje 0");
        Assert.True(flecha.flecha.activeSelf);
        Nave.transform.position = new Vector3(10, 0, -10);
        Jugar("wait 0.1");
        Vector3 haciaCasa = GameObject.Find("Viaje 1").transform.position - Nave.transform.position;
        Assert.True(Vector3.Angle(flecha.transform.forward, haciaCasa) < 1);
    }
}
