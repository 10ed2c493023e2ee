using UnityEngine;

/// <summary>
/// Base panel and the base objective. enBase is set while the ship is docked or dead; kills
/// advance the objective while accionN is 0, and pickups of resource objetoN by their amount.
/// </summary>
public class Bases : MonoBehaviour
{
    public bool enBase;
    public int accionN;
    public int objetoN;
    public int avance;
    public GameObject panel;

    public void cierra()
    {
        panel.SetActive(false);
    }
}
