using UnityEngine;

/// <summary>
/// Follows the ship from above; tiempo is how long it takes to catch up with it.
/// </summary>
public class camara : MonoBehaviour
{
    public Transform jugador;
    public float altura;
    public float tiempo;

    void LateUpdate()
    {
        Vector3 destino = new Vector3(jugador.position.x, altura, jugador.position.z);
        transform.position = Vector3.Lerp(transform.position, destino, Time.deltaTime / tiempo);
    }
}
