/*
 * Puts the ball at (0, -2) at rest. Unless the game manager reports game over, it launches the
 * ball a second later with a fixed-size downward push and a random sideways tilt.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public float speeed = 0.5f;
    public GameManager Manager;

    private void Awake(){
        rigidBody = GetComponent<Rigidbody2D>();
    }
    public Rigidbody2D rigidBody {get; private set;}

    public void resetBall() {
        Manager = FindObjectOfType<GameManager>();
        transform.position = new Vector2(0f, -2f);
        rigidBody.velocity = new Vector2(0f, 0f);
        if (!Manager.gameOver){
            Invoke(nameof(SetRandomTrajectory), 1f);
        }
    }

    private void Start(){
        resetBall();
    }

    private void SetRandomTrajectory(){
        Vector2 force = Vector2.zero;
        force.x = Random.Range(-1f, 1f);
        force.y = -1f;

        // Normalizing makes the push size equal to speeed, whatever x was drawn.
        rigidBody.AddForce(force.normalized * speeed);
    }
}
