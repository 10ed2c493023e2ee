/*
 * Destroys its own GameObject tiempo seconds after it starts, using a coroutine launched in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Delete : MonoBehaviour
{

    public int tiempo;

    void Start()
    {
        StartCoroutine(die());
    }

    IEnumerator die()
    {
        yield return new WaitForSeconds(tiempo);
        Destroy(this.gameObject);
    }
}
