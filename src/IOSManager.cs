/*
 * Deactivates its own GameObject as soon as the object starts.
 */
using UnityEngine;

public class IOSManager : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }
}
