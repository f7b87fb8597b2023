/*
 * A pickup that adds one life to the shared count when it touches Paddle, then disappears.
 */
using UnityEngine;

public class Health : Power
{
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name == "Paddle") {
            GameManager.lives += 1;
            Destroy(gameObject);
        }
    }
}
