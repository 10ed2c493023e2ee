/*
 * Works the stats panel, the player menus and the pause menu through their buttons and keys. The
 * tests check what each spent or refunded point changes on the player, and which panels are
 * active. Points are set on the player directly, click commands spend them, and redo must restore
 * both the points and the stats that come only from the parts. Redo is also checked after a save
 * and continue. The pause test ends by going back to the menu and reading the saved prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelesTests : Partida
{
    /// <summary>
    /// The stats panel sits on the camera rig, as do the menus and the pause component used below.
    /// </summary>
    static Character Panel => Juego.camaraB.GetComponent<Character>();

    [Fact]
    public void TheStatsPanelSpendsAndRefundsPoints()
    {
        NuevaPartida();
        Jugar("press C");
        Assert.True(Panel.personaje.activeSelf);
        Nave.puntos = 4;
        float vidaMax = Nave.vidaMax, tope = Nave.GetComponent<Inventario>().tope;
        // Three clicks spend 3 of the 4 points: +10 max health, +5 hold cap and a 2 m magnet.
        string texto = Jugar("click moreHP", "click moreInv", "click moreIman", "wait 0.1", "show");
        Assert.Contains("points: 1", texto);
        Assert.Contains("Distancia imán: 2 m", texto);
        Assert.Equal(vidaMax + 10, Nave.vidaMax);
        Assert.Equal(tope + 5, Nave.GetComponent<Inventario>().tope);

        // Redo returns every spent point and sets the magnet's distance and time back to 0.
        Jugar("click redo", "wait 0.1");
        Assert.Equal(4, Nave.puntos);
        Assert.Equal(vidaMax, Nave.vidaMax);
        Assert.Equal(tope, Nave.GetComponent<Inventario>().tope);
        Assert.Equal(0, Nave.distIm);
        Assert.Equal(0, Nave.timeIman);
        Assert.False(Nave.iman);
        Assert.Equal("0", Panel.IM.text);
        Jugar("press C");
        Assert.False(Panel.personaje.activeSelf);
    }

    [Fact]
    public void RedoAfterContinueLeavesThePartsStats()
    {
        NuevaPartida();
        float dano = Nave.dano, tope = Nave.GetComponent<Inventario>().tope;
        Nave.puntos = 3;
        Jugar("click moreDMG", "click moreInv", "click moreIman", "press Escape", "click salte", "wait 1");
        Reiniciar();
        // After a continue, redo must remove only the loaded upgrades and keep the damage and cap
        // read before saving.
        Jugar("wait 4", "click CN", "wait 1", "click redo");
        Assert.Equal(3, Nave.puntos);
        Assert.Equal(dano, Nave.dano);
        Assert.Equal(tope, Nave.GetComponent<Inventario>().tope);
        Assert.Equal(0, Nave.distIm);
    }

    [Fact]
    public void EachStatStopsAtItsCapAndNeedsAPoint()
    {
        NuevaPartida();
        Nave.puntos = 10;
        float dano = Nave.dano, acel = Nave.acel, tenacidad = Nave.tenacidad;
        // Damage caps at 5, so the sixth click is refused and costs no point.
        for (int i = 0; i < 6; i++)
        {
            Jugar("click moreDMG");
        }
        // Boost caps at 1, so the second click is refused. 5 + 1 + 4 = 10 points are spent, so the
        // moreMov click that follows has no point and leaves movimiento at 1.
        Jugar("click moreBoost", "click moreBoost", "click moreMov", "click moreTen", "click moreCar", "click moreRad");
        Assert.Equal(5, Panel.dano);
        Assert.Equal(dano + 5, Nave.dano);
        Assert.Equal(1, Panel.boost);
        Assert.Equal(0, Nave.puntos);
        Jugar("click moreMov");
        Assert.Equal(1, Panel.movimiento);
        // One movement point adds 0.05 acceleration and one tenacity point adds 2. Radar raises
        // its distance from 10 to 20.
        Assert.Equal(acel + .05f, Nave.acel, 4);
        Assert.Equal(tenacidad + 2, Nave.tenacidad);
        Assert.Equal(1, Nave.carisma);
        Assert.True(Nave.radar);
        Assert.Equal(20, Nave.distRad);

        Jugar("click redo");
        Assert.Equal(10, Nave.puntos);
        Assert.Equal(dano, Nave.dano);
        Assert.Equal(acel, Nave.acel, 4);
        Assert.Equal(tenacidad, Nave.tenacidad);
        Assert.Equal(0, Nave.carisma);
        Assert.False(Nave.canBoost || Nave.radar);
        // With radar removed, its distance returns to 10.
        Assert.Equal(10, Nave.distRad);
    }

    [Fact]
    public void PlayerMenusOpenOnTheInventoryAndSwitchTabs()
    {
        NuevaPartida();
        PlayerMenus menus = Juego.camaraB.GetComponent<PlayerMenus>();
        Jugar("press I");
        Assert.True(menus.todo.activeSelf && menus.inv.activeSelf);
        Assert.False(Manager.UI.activeSelf);
        Assert.False(menus.i.interactable);
        Jugar("click Skills");
        Assert.True(menus.skills.activeSelf);
        Assert.False(menus.inv.activeSelf || menus.s.interactable);
        Jugar("click Quests");
        Assert.True(menus.stats.activeSelf);
        Assert.False(menus.skills.activeSelf || menus.q.interactable);
        Jugar("click Inventario");
        Assert.True(menus.inv.activeSelf);
        Assert.False(menus.stats.activeSelf);
        Jugar("press I");
        Assert.False(menus.todo.activeSelf);
        Assert.True(Manager.UI.activeSelf);

        Jugar("press Escape", "press I");
        Assert.False(menus.todo.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndHoldsTheSettingsAndTheWayBack()
    {
        NuevaPartida();
        pasuMenu pausa = Juego.camaraB.GetComponent<pasuMenu>();
        Jugar("press Escape");
        // Escape sets timeScale to 0, so a held key no longer moves the ship.
        Assert.Equal(0, Time.timeScale);
        Assert.True(pausa.pause.activeSelf);
        Vector3 donde = Nave.transform.position;
        Jugar("hold W 1");
        Assert.Equal(donde.z, Nave.transform.position.z);

        Jugar("click Opt");
        Assert.True(pausa.opt.activeSelf);
        Jugar("click Exs");
        Assert.True(pausa.ex.activeSelf);
        Assert.False(pausa.opt.activeSelf);
        Jugar("click Opt", "set musica 0.4", "set estrellas false", "click starNest false", "wait 0.1");
        // As in the main menu, where 0.5 gave 0.25, the Player source gets half of the music
        // slider.
        Assert.Equal(0.2f, Busca<AudioSource>("Player").volume, 3);
        Assert.Same(Manager.nostar, RenderSettings.skybox);
        Assert.Contains("[screen] 800 x 600", Jugar("click resolution 0"));

        Jugar("press Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(pausa.pause.activeSelf || pausa.opt.activeSelf);

        Nave.dinero = 321;
        Jugar("press Escape", "click gobacko", "wait 1.1");
        Assert.Equal("Menu", Host.Scene);
        // gobacko saves the game: the money and the guarda flag are in PlayerPrefs.
        Assert.Equal(321, PlayerPrefs.GetInt("dinero"));
        Assert.Equal(1, PlayerPrefs.GetInt("guarda"));
        Jugar("click CN", "wait 1", "press Escape");
        // Pause still stops time after a continue.
        Assert.Equal(0, Time.timeScale);
    }
}
