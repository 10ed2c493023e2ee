using System;
using UnityEngine;

/// <summary>
/// The start: builds the game as the host would and reads the player's commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Juego.Construir();
        string linea;
        while (!Host.quit && (linea = Console.ReadLine()) != null)
        {
            Juego.Comando(linea);
        }
    }
}
