/*
 * Moves the paddle with the Horizontal input axis and keeps it between edges that are static, so
 * they persist across scenes. On contact with the ball, it steers the ball's direction. At start
 * it picks its scale from those edges, which the size pickups set together with the scale.
 * Movement stops while the game manager reports game over.
 */
using UnityEngine;

public class Paddle : MonoBehaviour
{
    private GameManager Manager;
    private static float speed = 30f;
    private static float leftEdge = -15.2f;
    private static float rightEdge = 15.2f;
    private static float maxBounceAngle =  75f;

    private void Start(){
        Manager = FindObjectOfType<GameManager>();
        setPaddleSize();
    }

    /// <summary>
    /// Only the exact edge pairs ±14 and ±16.4 change the scale; any other edges keep the scene's
    /// scale.
    /// </summary>
    private void setPaddleSize(){
        if (leftEdge == -14f && rightEdge == 14f){
            transform.localScale = new Vector3(1.5f, 1f, 1f);
        } else if (leftEdge == -16.4f && rightEdge == 16.4f){
            transform.localScale = new Vector3(0.5f, 1f, 1f);
        }
    }

    private void Update(){
        if (Manager.gameOver)
        {
            return;
        }

        float direction = Input.GetAxis("Horizontal");

        // At full input the paddle moves 30 units per second, whatever the frame rate.
        transform.Translate(Vector2.right * direction * Time.deltaTime * speed);

        if (transform.position.x < leftEdge){
            transform.position = new Vector2(leftEdge, transform.position.y);
        }

        if (transform.position.x > rightEdge){
            transform.position = new Vector2(rightEdge, transform.position.y);
        }
    }

    public float getLeftEdge() {
        return leftEdge;
    }

    public float getRightEdge() {
        return rightEdge;
    }

    public void setRightEdge(float val) {
        rightEdge = val;
    }

    public void setLeftEdge(float val) {
        leftEdge = val;
    }

    public void resetPaddle() {
        transform.position = new Vector2(0f, transform.position.y);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        Ball ball = collision.gameObject.GetComponent<Ball>();

        if (ball != null) {
            Vector3 paddlePosition = transform.position;
            Vector2 contactPoint = collision.GetContact(0).point;
            float offset = paddlePosition.x - contactPoint.x;
            // Here otherCollider is the paddle's own collider. Dividing the offset by half its
            // width gives -1 to 1, and the value is positive when the ball hits left of centre.
            float width = collision.otherCollider.bounds.size.x / 2f;
            float currentAngle = Vector2.SignedAngle(Vector2.up, ball.rigidBody.velocity);
            float bounceAngle = (offset / width) * maxBounceAngle;
            // For example, a hit a quarter-width left of centre adds 0.5 × 75 = 37.5 degrees, and
            // the result is clamped to ±75 degrees from straight up.
            float newAngle = Mathf.Clamp(currentAngle + bounceAngle, -maxBounceAngle, maxBounceAngle);
            Quaternion rotation = Quaternion.AngleAxis(newAngle, Vector3.forward);
            // Rotating straight up keeps the ball's speed and always sends it upward.
            ball.rigidBody.velocity = rotation * Vector2.up * ball.rigidBody.velocity.magnitude;
        }
    }
}
