/*
 * A pickup that narrows the paddle by one step when it touches Paddle. A 1.5-wide paddle returns
 * to normal, and any other paddle becomes half width.
 */
using UnityEngine;

public class ReducePaddle : Power
{
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name == "Paddle") {
            var paddle = FindObjectOfType<Paddle>();
            if (paddle.transform.localScale.x == 1.5f){
                paddle.transform.localScale = new Vector3(1f, 1f, 1f);
                paddle.setLeftEdge(-15.2f);
                paddle.setRightEdge(15.2f);
            } else {
                paddle.transform.localScale = new Vector3(0.5f, 1f, 1f);
                // A narrower paddle gets wider edges so its ends still reach the sides of the
                // field.
                paddle.setLeftEdge(-16.4f);
                paddle.setRightEdge(16.4f);
            }
            Destroy(gameObject);
        }
    }
}
