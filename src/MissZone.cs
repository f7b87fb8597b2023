/*
 * Tells the game manager a ball was lost when the object named Ball touches this zone.
 */
using UnityEngine;

public class MissZone : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name == "Ball") {
            FindObjectOfType<GameManager>().Miss();
        }
    }
}
