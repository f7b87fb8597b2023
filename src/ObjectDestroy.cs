/*
 * Asks Unity from Update to destroy this object after three seconds.
 */
using UnityEngine;

public class ObjectDestroy : MonoBehaviour
{
    void Update()
    {
        Destroy(gameObject, 3);
    }
}
