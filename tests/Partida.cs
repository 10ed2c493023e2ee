using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A freshly built game from the example, with its own saved-settings file and a fixed seed.
/// </summary>
public abstract class Partida : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly StringWriter salida = new StringWriter();
    readonly TextWriter consola = Console.Out;

    protected Partida()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        UnityEngine.Random.InitState(7);
        Console.SetOut(salida);
        Juego.Construir();
    }

    /// <summary>
    /// Runs the commands as a player types them; returns what they printed, and fails on any
    /// error the scripts threw.
    /// </summary>
    protected string Jugar(params string[] comandos)
    {
        int desde = salida.GetStringBuilder().Length;
        foreach (string c in comandos)
        {
            Juego.Comando(c);
        }
        Assert.Empty(Host.errors);
        return salida.ToString().Substring(desde);
    }

    /// <summary>
    /// From the splash through the menu's new game and the ship menu into the home sector.
    /// </summary>
    protected void NuevaPartida()
    {
        Jugar("wait 4", "click NG", "wait 1", "click carga", "wait 1");
    }

    /// <summary>
    /// The program started again on the same saved settings.
    /// </summary>
    protected void Reiniciar()
    {
        Juego.Construir();
    }

    protected static Jugador Nave => Juego.jugador;
    protected static manager Manager => Juego.manager;
    protected static T Busca<T>(string nombre) where T : Component => GameObject.Find(nombre).GetComponent<T>();

    public void Dispose()
    {
        Console.SetOut(consola);
        File.Delete(prefs);
    }
}
