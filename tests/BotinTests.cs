/*
 * Kills enemies and asteroids in the home sector and checks where their loot goes: the magnet
 * pulls it into the hold when it is within reach, leaves it in place beyond that, and the hold
 * size caps what fits. Most tests start a new game, spend one point on the magnet through the
 * stats panel, advance time with wait commands and count loot objects by their clone name. The
 * last test sets the home sector's richness before loading, then counts the objects that spawners
 * placed on their points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BotinTests : Partida
{
    static Inventario Bodega => Nave.GetComponent<Inventario>();

    /// <summary>
    /// Kills the sector's enemy right next to the ship, so that its loot drops there.
    /// </summary>
    static void MataAlLado(float distancia)
    {
        // Takes the object named Enemigo. Setting its health to zero makes the kill, and the drop,
        // happen on the next wait command.
        Enemigo e = Busca<Enemigo>("Enemigo");
        e.transform.position = Nave.transform.position + new Vector3(distancia, 0, 0);
        e.vida = 0;
    }

    /// <summary>
    /// Counts live loot objects by clone name. A kill can drop more than one, so the tests scale
    /// their expected values by this count instead of assuming one.
    /// </summary>
    static int Botines => Host.Active.Count(g => g.name == "Loot(Clone)");

    [Fact]
    public void TheMagnetPullsLootIntoTheHold()
    {
        NuevaPartida();
        Nave.puntos = 1;
        Jugar("click moreIman");
        MataAlLado(1.8f);
        Jugar("wait 0.1");
        // Counted after 0.1 s, once the drops exist and before the one-second wait after which
        // none may be left. Each pickup is expected to add 5 of material 0.
        int botines = Botines;
        float exp = Nave.exp;
        Jugar("wait 1");
        Assert.Equal(0, Botines);
        Assert.Equal(5 * botines, Bodega.cantidad[0]);
        Assert.Equal(5 * botines, Bodega.tots);
        Assert.True(Nave.exp > exp);
        // The kill itself gives avance 1, and each unit of material adds one more. For example,
        // two drops give 1 + 10 = 11.
        Assert.Equal(1 + 5 * botines, Juego.camaraB.GetComponent<Bases>().avance);
        Assert.Equal(5 * botines, Manager.rec);
    }

    [Fact]
    public void LootBeyondTheMagnetsReachStays()
    {
        NuevaPartida();
        Nave.puntos = 1;
        Jugar("click moreIman");
        MataAlLado(4);
        Jugar("wait 1");
        Assert.NotEqual(0, Botines);
        Assert.Equal(0, Bodega.tots);
    }

    [Fact]
    public void TheHoldFillsUpToItsCap()
    {
        NuevaPartida();
        Nave.puntos = 1;
        Jugar("click moreIman");
        // 48 of the 50-unit cap are already used, so only 2 units of the first pickup fit. The
        // hold then reports itself full and shows the notice.
        Bodega.cantidad[2] = 48;
        MataAlLado(1.8f);
        Jugar("wait 1");
        Assert.Equal(50, Bodega.tots);
        Assert.Equal(2, Bodega.cantidad[0]);
        Assert.False(Bodega.can);
        Assert.NotNull(GameObject.Find("bodega llena"));
    }

    [Fact]
    public void AsteroidFieldsFillTheSectorAndDropTheirMaterial()
    {
        NuevaPartida();
        multAst cumulo = Busca<multAst>("Cumulo(Clone)");
        Assert.All(cumulo.asts, a => Assert.Equal(cumulo.mat, a.mat));
        Asteroide roca = cumulo.asts[0];
        roca.vida = 0;
        Jugar("wait 0.1");
        Assert.Equal(cumulo.mat, Busca<Loot>("Loot(Clone)").valor);
        Assert.True(roca == null);
    }

    /// <summary>
    /// Counts root clone objects that lie within 0.01 of any given point, which means the objects
    /// placed exactly on spawn points.
    /// </summary>
    static int EnPuntos(Transform[] puntos)
        => Host.Active.Count(g => g.name.EndsWith("(Clone)") && g.transform.parent == null && puntos.Any(p => Vector3.Distance(p.position, g.transform.position) < 0.01f));

    [Fact]
    public void RichnessDecidesHowTheSpawnersFillTheirPoints()
    {
        Jugar("wait 4", "click NG", "wait 1");
        // Set before carga, so the home sector's spawners read a richness of 8 when they fill
        // their points.
        Manager.riqueza[Manager.home] = 8;
        Jugar("click carga", "wait 0.1");
        objSpawner spawner = Busca<objSpawner>("objSpawner");
        Assert.Equal(3, EnPuntos(spawner.sectA));
        Assert.Equal(3, EnPuntos(spawner.sectD));

        Nave.transform.position = GameObject.Find("Viaje 0").transform.position;
        Jugar("press E", "wait 1.5");
        Assert.Equal("tierradenadie", Host.Scene);
        Assert.Equal(3, EnPuntos(Busca<objSpawner>("objSpawner").sectA));
        Assert.InRange(EnPuntos(Busca<randomGenV2>("randomGenV2").spawns), 1, 8);

        Jugar("press Escape", "click gobacko", "wait 1.1");
        randomGenV2 gen = Busca<randomGenV2>("randomGenV2");
        // At least a fifth of the generator's points stay empty. With 10 points, at most 10 - 2 =
        // 8 may be filled.
        Assert.InRange(EnPuntos(gen.spawns), 1, gen.spawns.Length - (int)(gen.spawns.Length * .2f));
    }
}
