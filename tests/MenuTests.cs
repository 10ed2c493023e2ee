/*
 * Drives the splash, main menu, ship menu and pause screen through typed commands, then checks
 * scene changes, saved state and settings. Saving goes through the pause menu's salte button.
 * Reiniciar then rebuilds the game on the same settings file, so the tests can see what persisted.
 * Stats and Nave2Visible take snapshots of the ship, which lets a continued game be compared with
 * the saved one. The output that Jugar returns is searched for panel animations, screen changes
 * and music loops.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Partida
{
    [Fact]
    public void SplashPlaysInFullUntilASaveRecordsAViewing()
    {
        // On a first run Return does not skip: the splash is still showing at 1 s and the menu
        // only appears after 3.1 s in total.
        Jugar("wait 1", "press Return");
        Assert.Equal("splash", Host.Scene);
        Jugar("wait 2.1");
        Assert.Equal("Menu", Host.Scene);
        // Starting and saving a game records that the splash was viewed. After Reiniciar, the same
        // Return reaches the menu by 0.5 s.
        Jugar("click NG", "wait 1", "click carga", "wait 1", "press Escape", "click salte", "wait 1");
        Assert.True(Host.quit);

        Reiniciar();
        Jugar("wait 0.5", "press Return");
        Assert.Equal("Menu", Host.Scene);
    }

    [Fact]
    public void MainMenuPanelsVolumesScreenSkyboxAndQuit()
    {
        Jugar("wait 4");
        // Each click opens a panel and exit closes it. The output must contain the in and out
        // animation of every panel.
        string panels = Jugar("click Jugar", "click Opciones", "click Creds", "click exit", "click exit");
        foreach (string s in new[] { "jugar: playIn", "jugar: playOut", "opciones: optIn", "opciones: optOut", "creditos: credIn", "creditos: credOut", "salir: exIn", "salir: exOut" })
        {
            Assert.Contains(s, panels);
        }

        Jugar("set musica 0.5", "set general 0.8", "wait 0.1");
        // Music at 0.5 is expected to give the Player source 0.25, while the general value goes
        // straight to the listener volume.
        Assert.Equal(0.25f, Busca<AudioSource>("Player").volume, 3);
        Assert.Equal(0.8f, AudioListener.volume, 3);

        Assert.Equal(new[] { "800 x 600", "1280 x 720", "1920 x 1080" }, Busca<Dropdown>("resolucion").options);
        // Index 2 picks 1920 x 1080 while full screen is still on. The toggle is turned off
        // afterwards, so Screen.fullScreen ends false.
        string screen = Jugar("click resolution 2", "click calidad 1", "click pantComp false");
        Assert.Contains("[screen] 1920 x 1080, full screen", screen);
        Assert.Contains("[screen] quality 1", screen);
        Assert.False(Screen.fullScreen);

        Jugar("click starNest false", "wait 0.1");
        // Assert.Same checks for the exact material instance that the manager holds.
        Assert.Same(Manager.nostar, RenderSettings.skybox);
        Jugar("click starNest true", "wait 0.1");
        Assert.Same(Manager.star, RenderSettings.skybox);

        Jugar("click Bye");
        Assert.True(Host.quit);
    }

    [Fact]
    public void NewGameStartsInTheHomeSectorWithTheStatsOfTheChosenParts()
    {
        Jugar("wait 4", "click NG", "wait 1");
        Assert.Equal("jugador", Host.Scene);
        // azar picks random parts, so the expected stats below are summed from whichever part is
        // active in each group.
        Jugar("click azar", "click carga", "wait 1");

        Assert.Equal("sectores", Host.Scene);
        Assert.Equal(Manager.home, Manager.sectorActual);
        Nave2 menu = Manager.menuNave.GetComponent<Nave2>();
        // Single fails unless exactly one part in each group is active.
        Pieza[] piezas = new[] { menu.piezasVid, menu.piezasAla, menu.piezasCanon, menu.piezasThr, menu.piezasDet }
            .Select(g => g.Single(p => p.activeSelf).GetComponent<Pieza>()).ToArray();
        Assert.Equal(piezas.Sum(p => p.hp), Nave.vidaMax);
        Assert.Equal(Nave.vidaMax, Nave.vida);
        Assert.Equal(piezas.Sum(p => p.dmg), Nave.dano);
        Assert.Equal(piezas.Sum(p => p.spd), Nave.acel);
        // The turn speed is twice the summed trn of the parts. Health, damage and acceleration are
        // plain sums.
        Assert.Equal(piezas.Sum(p => p.trn * 2), Nave.velGiro);
        Assert.Equal(0, Nave.nivel);
        Assert.Equal(100, Nave.expMax);
        // The body material must be the menu ship's body material at the manager's main colour
        // index.
        Assert.Same(menu.cuerpos[Manager.mainCol], menu.cuerpo[0].GetComponent<MeshRenderer>().material);
        Assert.Equal(GameObject.Find("Inicio").transform.position.z, Nave.transform.position.z, 3);
    }

    [Fact]
    public void NewGameAfterASaveStartsOver()
    {
        NuevaPartida();
        Nave.dinero = 700;
        Nave.nivel = 3;
        Jugar("press Escape", "click salte", "wait 1");
        Reiniciar();
        NuevaPartida();
        Assert.Equal(0, Nave.dinero);
        Assert.Equal(0, Nave.nivel);
    }

    [Fact]
    public void ContinueBringsBackWhatWasSaved()
    {
        // Before any save, clicking Continue only prints that it cannot be clicked, and the scene
        // stays on the menu.
        Assert.Contains("CN is not interactable", Jugar("wait 4", "click CN", "wait 1"));
        Assert.Equal("Menu", Host.Scene);
        Jugar("click NG", "wait 1", "click azar", "click carga", "wait 1");
        Nave.dinero = 700;
        Nave.exp = 30;
        Nave.puntos = 5;
        // Four clicks spend 4 of the 5 points, so the continued game must show 1.
        Jugar("click moreHP", "click moreDMG", "click moreInv", "click moreIman");
        Nave.vida = 50;
        Nave.GetComponent<Inventario>().cantidad[3] = 7;
        string nave = Nave2Visible();
        float[] stats = Stats();
        Jugar("press Escape", "click salte", "wait 1");

        Reiniciar();
        Jugar("wait 4");
        Assert.True(Busca<Button>("CN").interactable);
        Jugar("click CN", "wait 1");

        Assert.Equal("sectores", Host.Scene);
        Assert.Equal(700, Nave.dinero);
        Assert.Equal(30, Nave.exp);
        Assert.Equal(1, Nave.puntos);
        Assert.Equal(50, Nave.vida);
        // The stats panel's vida counts the single moreHP click.
        Assert.Equal(1, Juego.camaraB.GetComponent<Character>().vida);
        Assert.Equal(7, Nave.GetComponent<Inventario>().cantidad[3]);
        Assert.Equal(7, Nave.GetComponent<Inventario>().tots);
        Assert.Equal(nave, Nave2Visible());
        Assert.Equal(stats, Stats());

        // A second load, made after going back to the menu, must give the same stats as the first.
        Jugar("press Escape", "click gobacko", "wait 2", "click CN", "wait 1");
        Assert.Equal(stats, Stats());
    }

    /// <summary>
    /// What the parts and the spent points give: damage, max health, hold cap and the magnet.
    /// </summary>
    static float[] Stats()
    {
        // The order matters because Assert.Equal compares the arrays element by element. The
        // magnet flag becomes 1 or 0 so that it fits in the float array.
        return new[] { Nave.dano, Nave.vidaMax, Nave.GetComponent<Inventario>().tope, Nave.distIm, Nave.timeIman, Nave.iman ? 1 : 0 };
    }

    /// <summary>
    /// The ship as it shows: the part on in each group and the material of each colour group.
    /// </summary>
    static string Nave2Visible()
    {
        Nave2 menu = Manager.menuNave.GetComponent<Nave2>();
        // Single fails if a group has no active part or more than one. The names and materials are
        // joined into one string so a whole ship compares in one assert.
        var partes = new[] { menu.piezasVid, menu.piezasAla, menu.piezasCanon, menu.piezasThr, menu.piezasDet }.Select(g => g.Single(p => p.activeSelf).name);
        var colores = new[] { menu.vidrio, menu.cuerpo, menu.thrust, menu.detail }.Select(g => g[0].GetComponent<MeshRenderer>().material.name);
        return string.Join(" ", partes.Concat(colores));
    }

    [Fact]
    public void MusicPlaysOneLoopAtATime()
    {
        // Four seconds of splash and menu must start the menu loop exactly once.
        Assert.Single(Regex.Matches(Jugar("wait 4"), "musica.menu"));
        string juego = Jugar("click NG", "wait 1", "click carga", "wait 1", "hold W 2", "press E", "wait 2");
        Assert.Equal("tierradenadie", Host.Scene);
        Assert.Single(Regex.Matches(juego, "musica.background"));

        // Over 65 s in the menu the menu loop is expected to start three times and the background
        // loop never.
        string menu = Jugar("press Escape", "click gobacko", "wait 65");
        Assert.Equal("Menu", Host.Scene);
        Assert.Empty(Regex.Matches(menu, "musica.background"));
        Assert.Equal(3, Regex.Matches(menu, "musica.menu").Count);
    }
}
