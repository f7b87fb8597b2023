/*
 * A pickup that sets the shared score multiplier to 0.5 when it touches Paddle, then disappears.
 */
using UnityEngine;

public class BonusMinus2x : Power
{
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name == "Paddle") {
            GameManager.bonus = 0.5;
            Destroy(gameObject);
        }
    }
}
