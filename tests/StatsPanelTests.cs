using UnityEngine;
using Xunit;

public class StatsPanelTests
{
    [Fact]
    public void SpendingAndRefundingPoints()
    {
        Host.Reset();
        Jugador jugador = new GameObject("Jugador").AddComponent<Jugador>();
        Inventario bodega = jugador.gameObject.AddComponent<Inventario>();
        Character panel = new GameObject("Camara B").AddComponent<Character>();
        panel.player = jugador;
        panel.inventory = bodega;
        panel.limInv = 2;
        jugador.puntos = 3;
        bodega.tope = 50;

        panel.moreInv();
        panel.moreInv();
        panel.moreInv();
        Assert.Equal(2, panel.inventario);
        Assert.Equal(60, bodega.tope);
        Assert.Equal(1, jugador.puntos);

        panel.redo();
        Assert.Equal(0, panel.inventario);
        Assert.Equal(50, bodega.tope);
        Assert.Equal(3, jugador.puntos);
    }
}
