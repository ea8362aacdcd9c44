/*
 * Removes its own GameObject one second after Start, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DestoryByMyself : MonoBehaviour {
    void Start()
    {
        StartCoroutine("DestoryMyself");
    }

    IEnumerator DestoryMyself() {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
