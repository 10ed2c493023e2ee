using UnityEngine;

/// <summary>
/// Cargo hold of the ship: the amount carried of each resource, their total and the cap.
/// </summary>
public class Inventario : MonoBehaviour
{
    public int[] cantidad;
    public float tots;
    public float tope;
    public bool can;

    void Update()
    {
        // tots follows the slots, so an emptied or loaded hold shows at once; can tells whether
        // the hold still has room.
        tots = 0;
        for (int i = 0; i < cantidad.Length; i++)
        {
            tots += cantidad[i];
        }
        can = tots < tope;
    }
}
