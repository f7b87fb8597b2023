/*
 * A pickup that sets the shared score multiplier to 2 when it touches Paddle, then disappears.
 */
using UnityEngine;

public class Bonus2x : Power
{
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name == "Paddle") {
            GameManager.bonus = 2;
            Destroy(gameObject);
        }
    }
}
