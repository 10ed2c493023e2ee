using UnityEngine;

/// <summary>
/// Asteroid of material mat. Player bullets wear its vida down; at zero it drops loot of its
/// material and is destroyed.
/// </summary>
public class Asteroide : MonoBehaviour
{
    public int mat;
    public int vida;
    public GameObject loot;
    private GameObject clone;

    void Update()
    {
        if (vida <= 0)
        {
            clone = Instantiate(loot, this.transform.position, this.transform.rotation);
            clone.GetComponent<Loot>().valor = mat;
            Destroy(this.gameObject);
        }
    }
}
