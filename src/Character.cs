/*
 * Runs a character-sheet panel for spending and refunding upgrade points. Every frame, Update
 * writes the player's live stats to two summary texts and writes each attribute's spent-point
 * count and cap to its own text. It also shows or hides the panel when the configured key is
 * released. Each more* method spends one of player.puntos on one attribute and applies a fixed
 * per-point change to the Jugador or Inventario. redo relies on the counters kept here to undo
 * exactly those changes and return the points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Character : MonoBehaviour {

    /// <summary>
    /// Counts of points spent on each attribute, not the player's actual stat values; redo
    /// multiplies the per-point change by these counts to undo them.
    /// </summary>
    public int vida;
    public int movimiento;
    public int dano;
    public int inventario;
    public int carisma;
    public int tenacidad;
    public int boost;
    public int iman;
    public int radar;
    /// <summary>
    /// Inclusive caps on the counters. A cap of 5 allows counter values 0 to 5. Boost has no cap
    /// field because it can be bought only once.
    /// </summary>
    public int limVid;
    public int limMov;
    public int limDan;
    public int limInv;
    public int limCar;
    public int limTen;
    public int limRad;
    public int limIm;
    public Jugador player;
    public Inventario inventory;
    public Text HP;
    public Text MOV;
    public Text DMG;
    public Text CAR;
    public Text INV;
    public Text TEN;
    public Text RAD;
    public Text IM;
    public Text BST;
    public Text points;
    public Text HPTop;
    public Text MOVTop;
    public Text DMGTop;
    public Text CARTop;
    public Text INVTop;
    public Text TENTop;

    /// <summary>
    /// A release of this key toggles the panel; abierto mirrors whether personaje is active.
    /// </summary>
    public KeyCode character;
    public bool abierto;
    public GameObject personaje;
    public Text izq;
    public Text der;

    public GameObject A;
    public GameObject B;

    // Use this for initialization
    void Start () {

        personaje.SetActive(false);
        abierto = false;
	}
	
	// Update is called once per frame
	void Update () {

        // Rebuilt every frame, so the panel follows live changes to the player and inventory
        // without explicit refresh calls.
        izq.text = " Vida: " + player.vida + "/" + player.vidaMax + 
            "\n Daño: " + player.dano + 
            "\n Frec. Disparo: " + player.espera + "/s\n Inventario: " + inventory.tots + "/" + inventory.tope + 
            "\n Aceleracion: " + player.acel + "\n Velocidad Top: " + player.maxSpeed + 
            "\n Velocidad giro: " + player.velGiro;
        // Exactly one of these four radar/magnet combinations matches, so der is written once per
        // frame. Unowned systems show N/A. The radar range is shown as half of distRad, so a
        // distRad of 30 reads as 15 m.
        if(player.radar && player.iman)
        {
            der.text = " Creditos: " + player.dinero + " Cr\n Precios base: +" + player.bonus + " Cr\n" +
                " Compra: -" + player.compra + " Cr\n" +
                " Venta: +" + player.venta + " Cr\n Rango radar: " + player.distRad / 2 + " m"
                + "\n Distancia imán: " + player.distIm + " m\n Solarium: " + player.solarium;
        }
        if(!player.radar && player.iman)
        {
            der.text = " Creditos: " + player.dinero + " Cr\n Precios base: +" + player.bonus + " Cr\n" +
                " Compra: -" + player.compra + " Cr\n" +
                " Venta: +" + player.venta + " Cr\n Rango radar: " + "N/A"
                + "\n Distancia imán: " + player.distIm + " m\n Solarium: " + player.solarium;
        }
        if(player.radar && !player.iman)
        {
            der.text = " Creditos: " + player.dinero + " Cr\n Precios base: +" + player.bonus + " Cr\n" +
                " Compra: -" + player.compra + " Cr\n" +
                " Venta: +" + player.venta + " Cr\n Rango radar: " + player.distRad / 2 + " m"
                + "\n Distancia imán: N/A" + "\n Solarium: " + player.solarium;
        }
        if(!player.radar && !player.iman)
        {
            der.text = " Creditos: " + player.dinero + " Cr\n Precios base: +" + player.bonus + " Cr\n" +
                " Compra: -" + player.compra + " Cr\n" +
                " Venta: +" + player.venta + " Cr\n Rango radar: " + "N/A"
                + "\n Distancia imán: N/A" + "\n Solarium: " + player.solarium;
        }
        points.text = player.puntos.ToString();
        HP.text = vida.ToString();
        MOV.text = movimiento.ToString();
        DMG.text = dano.ToString();
        INV.text = inventario.ToString();
        TEN.text = tenacidad.ToString();
        CAR.text = carisma.ToString();
        RAD.text = radar.ToString();
        IM.text = iman.ToString();
        BST.text = boost.ToString();
        // Only six attributes have a cap text; radar, magnet and boost show just their counts.
        HPTop.text = "/" + limVid.ToString();
        MOVTop.text = "/" + limMov.ToString();
        DMGTop.text = "/" + limDan.ToString();
        INVTop.text = "/" + limInv.ToString();
        TENTop.text = "/" + limTen.ToString();
        CARTop.text = "/" + limCar.ToString();

        // GetKeyUp is true only on the frame of release, so holding the key toggles the panel
        // once.
        if (Input.GetKeyUp(character))
        {
            if (abierto)
            {
                personaje.SetActive(false);
                abierto = false;
            }
            else
            {
                personaje.SetActive(true);
                abierto = true;
            }
        }
    }

    /// <summary>
    /// ae and be switch between A and B so that one is active and the other inactive.
    /// </summary>
    public void ae()
    {
        A.SetActive(true);
        B.SetActive(false);
    }

    public void be()
    {
        A.SetActive(false);
        B.SetActive(true);
    }

    /// <summary>
    /// Keeps abierto in step with the panel so the next key release opens it again.
    /// </summary>
    public void Close()
    {
        personaje.SetActive(false);
        abierto = false;
    }

    public void moreDMG()
    {
        // Needs at least one free point and a counter still below its cap. With limDan 3 and dano
        // 3, nothing happens.
        if (player.puntos - 1 >= 0 && dano + 1 <= limDan)
        {
            dano += 1;
            player.puntos -= 1;
            player.dano += 1;
        }
    }

    public void moreBoost()
    {
        // One-time purchase: it is possible only while boost is 0, and it sets canBoost.
        if (player.puntos - 1 >= 0 && boost == 0)
        {
            player.puntos -= 1;
            boost += 1;
            player.canBoost = true;
        }
    }

    public void moreRad()
    {
        // Each radar point adds 10 to distRad. Starting from the 10 that redo restores, two points
        // give 30, displayed as 15 m.
        if (player.puntos - 1 >= 0 && radar+1<=limRad)
        {
            player.puntos -= 1;
            radar += 1;
            player.radar = true;
            player.distRad += 10f;
        }
    }

    public void moreIman()
    {
        // Each magnet point adds 2 m of pull distance and 1 to timeIman; redo takes back the
        // distance and zeroes the time.
        if (player.puntos - 1 >= 0 && iman + 1 <= limIm)
        {
            player.puntos -= 1;
            iman += 1;
            player.iman = true;
            player.distIm += 2f;
            player.timeIman += 1f;
        }
    }

    public void moreMov()
    {
        // Each point raises three movement stats at once, so three points add 0.15 to acel and 0.3
        // to both velGiro and maxSpeed.
        if (player.puntos - 1 >= 0 && movimiento + 1 <= limMov)
        {
            movimiento += 1;
            player.puntos -= 1;
            player.acel += .05f;
            player.velGiro += .1f;
            player.maxSpeed += .1f;
        }
    }

    public void moreHP()
    {
        // Raises only the maximum health by 10 per point; current health is not touched here.
        if (player.puntos - 1 >= 0 && vida+1<=limVid)
        {
            vida += 1;
            player.puntos -= 1;
            player.vidaMax += 10;
        }
    }

    public void moreInv()
    {
        // Each point enlarges the inventory's capacity by 5 slots, which is reflected as tope in
        // the left summary.
        if (player.puntos - 1 >= 0 && inventario + 1 <= limInv)
        {
            inventario += 1;
            player.puntos -= 1;
            inventory.tope += 5;
        }
    }

    public void moreTen()
    {
        // Each point adds 2 to the player's tenacidad, matching the 2 that redo subtracts.
        if (player.puntos - 1 >= 0 && tenacidad+1<=limTen)
        {
            tenacidad += 1;
            player.tenacidad += 2;
            player.puntos -= 1;
        }
    }

    public void moreCar()
    {
        if (player.puntos - 1 >= 0 && carisma+1<=limCar)
        {
            carisma += 1;
            player.carisma += 1;
            player.puntos -= 1;
        }
    }

    public void redo()
    {
        // Each loop subtracts the per-point change once per spent point and returns that point,
        // then zeroes the counter. Three health points therefore remove 30 from vidaMax and add 3
        // to puntos.
        for(int i = 0;i<carisma;i++)
        {
            player.carisma -= 1;
            player.puntos += 1;
        }
        carisma = 0;
        for (int i = 0; i < tenacidad; i++)
        {
            player.tenacidad -= 2f;
            player.puntos += 1;
        }
        tenacidad = 0;
        for (int i = 0; i < inventario; i++)
        {
            inventory.tope -= 5;
            player.puntos += 1;
        }
        inventario = 0;
        for (int i = 0; i < vida; i++)
        {
            player.vidaMax -= 10;
            player.puntos += 1;
        }
        vida = 0;
        for(int i=0;i<movimiento;i++)
        {
            player.acel -= .05f;
            player.velGiro -= .1f;
            player.maxSpeed -= .1f;
            player.puntos += 1;
        }
        movimiento = 0;
        for (int i = 0; i < dano; i++)
        {
            player.dano -= 1;
            player.puntos += 1;
        }
        dano = 0;
        // The radar, magnet and boost points are refunded by count, and their player state is then
        // reset to fixed values instead of being subtracted step by step. Radar range goes back to
        // 10 and the magnet time to 0; the magnet distance each point gave is taken back.
        for (int i = 0; i < radar; i++)
        {
            player.puntos += 1;
        }
        for (int i = 0; i < iman; i++)
        {
            player.puntos += 1;
            player.distIm -= 2f;
        }
        for (int i = 0; i < boost; i++)
        {
            player.puntos += 1;
        }
        boost = 0;
        player.canBoost = false;
        player.distRad = 10f;
        player.radar = false;
        radar = 0;
        player.iman = false;
        player.timeIman =0f;
        iman = 0;
    }
}
