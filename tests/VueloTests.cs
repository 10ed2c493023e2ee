/*
 * Flies the ship with held keys and fires at enemies and asteroids. It checks speed limits, bullet
 * damage and lifetime, health effects, enemy behaviour and kill rewards. Delante places an enemy
 * or rock straight ahead so that a single shot hits it, and Enemigo looks up the sector's enemy by
 * name on each use. The tests read velocity, health and manager counters after waits. Where the
 * moment of an enemy shot is not fixed, they loop on short waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VueloTests : Partida
{
    static Enemigo Enemigo => Busca<Enemigo>("Enemigo");

    /// <summary>
    /// Puts the object right ahead of the ship.
    /// </summary>
    static void Delante(Component c, float distancia)
    {
        c.transform.position = Nave.transform.position + Nave.transform.forward * distancia;
    }

    [Fact]
    public void KeysFlyTheShipWithinItsTopSpeed()
    {
        NuevaPartida();
        string motor = Jugar("hold W 1");
        Assert.True(Nave.transform.position.z > 3);
        // Forward thrust is logged in the output.
        Assert.Contains("Jugador: Jugador.forw", motor);
        Jugar("hold W 5");
        // The speed never passes maxSpeed, apart from a small float margin.
        Assert.True(Nave.player.velocity.magnitude <= Nave.maxSpeed + 0.01f);
        float avance = Nave.player.velocity.z;
        Jugar("hold S 1");
        Assert.True(Nave.player.velocity.z < avance - 1);
        Jugar("hold D 1");
        // D turns the yaw into 10 to 180 degrees. A then turns it back past zero into 180 to 350.
        Assert.InRange(Nave.transform.rotation.eulerAngles.y, 10, 180);
        Jugar("hold A 2");
        Assert.InRange(Nave.transform.rotation.eulerAngles.y, 180, 350);
    }

    [Fact]
    public void BoostNeedsItsPointAndTheForwardKey()
    {
        NuevaPartida();
        Jugar("hold LeftShift+W 3");
        // Without the boost point, shift adds nothing and the top speed of 20 holds.
        Assert.True(Nave.player.velocity.magnitude <= 20.01f);
        Nave.puntos = 1;
        Jugar("click moreBoost", "hold LeftShift+W 5");
        // With the point, speed goes past 21 and up to 30. Shortly after, maxSpeed reads 20 again.
        Assert.InRange(Nave.player.velocity.magnitude, 21, 30.01f);
        Jugar("wait 0.1");
        Assert.Equal(20, Nave.maxSpeed);
    }

    [Fact]
    public void BulletsCarryTheShootersDamage()
    {
        NuevaPartida();
        Delante(Enemigo, 8);
        int antes = Enemigo.vida;
        Jugar("press Space");
        Bala bala = Busca<Bala>("Bala(Clone)");
        Assert.True(bala.player);
        // The bullet carries the ship's damage from the moment it is fired.
        Assert.Equal(Nave.dano, bala.dano);
        Jugar("wait 0.5");
        Assert.Equal(antes - Nave.dano, Enemigo.vida);
        Assert.Equal(1, Manager.disp);
        // One shot fired and one hit counted.
        Assert.Equal(1, Manager.acu);
    }

    [Fact]
    public void BulletsAreRemovedAfterTheirTime()
    {
        NuevaPartida();
        Jugar("press Space", "wait 1.9");
        Assert.NotNull(GameObject.Find("Bala(Clone)"));
        // Bullets last about 2 s: one is present at 1.9 s and gone by 2.1 s.
        Jugar("wait 0.2");
        Assert.Null(GameObject.Find("Bala(Clone)"));
    }

    [Fact]
    public void PlayerBulletsWearAsteroidsDownAndEnemyBulletsHurtLessTenacity()
    {
        NuevaPartida();
        Asteroide roca = Busca<Asteroide>("Asteroide(Clone)");
        Enemigo.transform.position = new Vector3(0, 0, -300);
        Delante(roca, 8);
        Jugar("press Space", "wait 0.5");
        // Asteroids start at 20 health, and a hit on one does not count toward accuracy.
        Assert.Equal(20 - Nave.dano, roca.vida);
        Assert.Equal(0, Manager.acu);

        Nave.tenacidad = 50;
        Enemigo.transform.position = Nave.transform.position + new Vector3(0, 0, 6);
        float vida = Nave.vida;
        // Waits in 0.1 s steps, for up to 10 s, until the enemy's first hit lands.
        for (int i = 0; i < 100 && Nave.vida == vida; i++)
        {
            Jugar("wait 0.1");
        }
        Bala bala = Busca<Bala>("Bala enemiga(Clone)");
        Assert.False(bala.player);
        // Tenacity is a percentage taken off enemy damage. With 50, a 12-damage bullet costs 12 -
        // 6 = 6 health.
        Assert.Equal(vida - (bala.dano - bala.dano * 50 / 100f), Nave.vida, 3);
    }

    [Fact]
    public void HealthBarSmokeAndSparksFollowHealth()
    {
        NuevaPartida();
        Nave.vida = Nave.vidaMax * 0.45f;
        Jugar("wait 0.1");
        // At 45% health smoke A and sparks A show. At 35% sparks B join, at 20% smoke B too, and
        // full health clears them all.
        Assert.Equal(0.45f, Nave.HP.fillAmount, 3);
        Assert.True(Nave.humoObjA.activeSelf && Nave.sparksObjA.activeSelf);
        Assert.False(Nave.humoObjB.activeSelf || Nave.sparksObjB.activeSelf);
        Nave.vida = Nave.vidaMax * 0.35f;
        Jugar("wait 0.1");
        Assert.True(Nave.sparksObjB.activeSelf);
        Assert.False(Nave.humoObjB.activeSelf);
        Nave.vida = Nave.vidaMax * 0.2f;
        Jugar("wait 0.1");
        Assert.True(Nave.humoObjB.activeSelf);
        Nave.vida = Nave.vidaMax;
        Jugar("wait 0.1");
        Assert.False(Nave.humoObjA.activeSelf || Nave.sparksObjA.activeSelf || Nave.humoObjB.activeSelf || Nave.sparksObjB.activeSelf);
    }

    [Fact]
    public void EnemiesTakeRandomPartsScaledStatsChaseAndFire()
    {
        NuevaPartida();
        Enemigo e = Enemigo;
        foreach (GameObject[] grupo in new[] { e.piezasVid, e.piezasAla, e.piezasCanon, e.piezasThr, e.piezasDet })
        {
            Assert.Single(grupo, p => p.activeSelf);
        }
        Assert.Contains(e.cuerpo[0].GetComponent<MeshRenderer>().material, e.cuerpos);
        Character car = Juego.camaraB.GetComponent<Character>();
        // Enemy health is 5 to 10 times the player's damage, minus twice the panel's damage
        // points. For example, with dano 10 and no points it is 50 to 100.
        Assert.InRange(e.vida, Nave.dano * 5 - car.dano * 2, Nave.dano * 10 - car.dano * 2);
        Assert.Equal(e.vidaMax, e.vida);

        Delante(e, 25);
        e.transform.rotation = Quaternion.Euler(0, 180, 0);
        Jugar("wait 1");
        // Placed 25 ahead and turned away, the enemy must have closed in within a second.
        Assert.True(Vector3.Distance(e.transform.position, Nave.transform.position) < 24.5f);
        Jugar("wait 8");
        Assert.NotNull(GameObject.Find("Bala enemiga(Clone)"));

        e.transform.position = new Vector3(0, 0, 150);
        GameObject[] nada = GameObject.FindGameObjectsWithTag("Nada");
        float[] antes = nada.Select(n => Vector3.Distance(n.transform.position, e.transform.position)).ToArray();
        Jugar("wait 1");
        // Once moved far from the ship, the enemy must get more than 1 closer to at least one
        // Nada-tagged point within a second.
        Assert.Contains(Enumerable.Range(0, nada.Length), i => Vector3.Distance(nada[i].transform.position, e.transform.position) < antes[i] - 1);
    }

    [Fact]
    public void EnemiesFleeAtAFifthHealAtARunPointAndHitHalfAgainstAFastGun()
    {
        Jugar("wait 4", "click NG", "wait 1", "click carga");
        // Loaded without the usual wait so that espera is set before the game runs for a second.
        Nave.espera = .5f;
        Jugar("wait 1");
        Enemigo e = Enemigo;
        Assert.Equal(e.vidaMax, e.vida);
        Assert.False(e.humoObjA.activeSelf);

        e.vida = e.vidaMax / 4 + 1;
        // Fleeing starts at a fifth of max health, not a quarter, which the output's flee message
        // shows.
        Assert.DoesNotContain("nigeroooo", Jugar("wait 0.1"));
        e.vida = e.vidaMax / 5;
        Assert.Contains("nigeroooo", Jugar("wait 0.1"));
        e.transform.position = GameObject.Find("run").transform.position;
        // Left at the run point, the enemy heals back to full within 15 s.
        Jugar("wait 15");
        Assert.Equal(e.vidaMax, e.vida);

        // Against a ship with espera .5 its bullets carry half its band's damage.
        Delante(e, 12);
        e.transform.LookAt(Nave.transform);
        for (int i = 0; i < 100 && GameObject.Find("Bala enemiga(Clone)") == null; i++)
        {
            Jugar("wait 0.1");
        }
        // The damage lies between vidaMax/15 and vidaMax/11, halved. With vidaMax 150 that is 5 to
        // about 7.8.
        Assert.InRange(Busca<Bala>("Bala enemiga(Clone)").dano, (int)(Nave.vidaMax / 15) / 2, Nave.vidaMax / 11 / 2 + 1);
    }

    [Fact]
    public void KillsDropLootGiveExperienceAndCount()
    {
        NuevaPartida();
        float exp = Enemigo.exp;
        Enemigo.vida = 0;
        Jugar("wait 0.1");
        Assert.Null(GameObject.Find("Enemigo"));
        // A kill drops one or two loot objects.
        Assert.InRange(Host.Active.Count(g => g.name == "Loot(Clone)"), 1, 2);
        Assert.Equal(exp, Nave.exp);
        Assert.Equal(exp, Manager.expGet);
        Assert.Equal(1, Manager.enem);
        // A kill adds one to enem and to avance, and its exp goes to the ship.
        Assert.Equal(1, Juego.camaraB.GetComponent<Bases>().avance);
    }

    [Fact]
    public void ExperiencePastTheLevelCarriesOver()
    {
        NuevaPartida();
        float exp = Enemigo.exp;
        Nave.exp = Nave.expMax - 5;
        float vidaMax = Nave.vidaMax;
        Enemigo.vida = 0;
        Jugar("wait 0.1");
        Assert.Equal(1, Nave.nivel);
        Assert.Equal(200, Nave.expMax);
        // Experience past expMax carries over. Starting 5 short, an enemy worth 30 leaves 25 at
        // level 1, with expMax 200.
        Assert.Equal(exp - 5, Nave.exp);
        // A level adds 100 max health, heals fully and gives one point.
        Assert.Equal(vidaMax + 100, Nave.vidaMax);
        Assert.Equal(Nave.vidaMax, Nave.vida);
        Assert.Equal(1, Nave.puntos);
        Assert.Equal("1", Nave.lvl.text);
    }
}
