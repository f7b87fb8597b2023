/*
 * A debris piece that gets its configured push and spin on start and removes itself after four
 * seconds.
 */
using UnityEngine;

public class BrickDestroing : MonoBehaviour
{
    [SerializeField] Vector2 forceDirection;
    [SerializeField] float torque;
    Rigidbody2D rb2d;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce(forceDirection);
        rb2d.AddTorque(torque);
        Destroy(gameObject, 4);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
