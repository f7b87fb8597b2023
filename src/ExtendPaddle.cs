/*
 * A pickup that widens the paddle by one step when it touches Paddle. A half-width paddle returns
 * to normal, and any other paddle becomes 1.5 wide.
 */
using UnityEngine;

public class ExtendPaddle : Power
{
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name == "Paddle") {
            var paddle = FindObjectOfType<Paddle>();
            if (paddle.transform.localScale.x == 0.5f){
                paddle.transform.localScale = new Vector3(1f, 1f, 1f);
                // A wider paddle gets tighter edges so it stays inside the field. The edges are
                // static in Paddle, so later scenes keep them.
                paddle.setLeftEdge(-15.2f);
                paddle.setRightEdge(15.2f);
            } else {
                paddle.transform.localScale = new Vector3(1.5f, 1f, 1f);
                paddle.setLeftEdge(-14f);
                paddle.setRightEdge(14f);
            }
            Destroy(gameObject);
        }
    }
}
