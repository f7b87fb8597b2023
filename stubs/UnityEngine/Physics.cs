// A plain stand-in for the engine's 2D physics: a bare step with gravity, forces, axis-aligned boxes,
// a bounce for bouncy bodies and OnCollisionEnter2D when two boxes start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity;
    public float gravityScale = 1f;
    // Stands for a bouncy physics material: the body bounces off the boxes it moves into.
    public bool bouncy;
    List<Collider2D> touching = new();

    // Mass is 1: a force adds itself, times one frame's time, to the velocity.
    public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;

    public void AddTorque(float torque) => angularVelocity += torque * Time.deltaTime;

    internal void Step() {
        velocity += new Vector2(0f, -9.81f) * (gravityScale * Time.deltaTime);
        transform.position += (Vector3)(velocity * Time.deltaTime);
        transform.rotation.angle += angularVelocity * Time.deltaTime;
        Collider2D own = GetComponent<Collider2D>();
        if (own == null) {
            return;
        }
        List<Collider2D> overlapping = new();
        // Bodies meet only the colliders without a body: walls, bricks and the paddle.
        foreach (Collider2D other in FindObjectsOfType<Collider2D>().Where(c => c.GetComponent<Rigidbody2D>() == null)) {
            Bounds a = own.bounds, b = other.bounds;
            float dx = a.center.x - b.center.x, dy = a.center.y - b.center.y;
            float overlapX = (a.size.x + b.size.x) / 2f - Math.Abs(dx), overlapY = (a.size.y + b.size.y) / 2f - Math.Abs(dy);
            if (overlapX <= 0f || overlapY <= 0f) {
                continue;
            }
            overlapping.Add(other);
            if (touching.Contains(other)) {
                continue;
            }
            // The middle of the overlap, found before the bounce pushes the body out.
            Vector2 point = new Vector2(Middle(a.center.x, a.size.x, b.center.x, b.size.x), Middle(a.center.y, a.size.y, b.center.y, b.size.y));
            if (bouncy && overlapX < overlapY) {
                velocity.x = velocity.x * dx < 0f ? -velocity.x : velocity.x;
                transform.position.x += Math.Sign(dx) * overlapX;
            } else if (bouncy) {
                velocity.y = velocity.y * dy < 0f ? -velocity.y : velocity.y;
                transform.position.y += Math.Sign(dy) * overlapY;
            }
            foreach ((Collider2D receiver, Collider2D collider) in new[] { (own, other), (other, own) }) {
                foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList()) {
                    behaviour.Send("OnCollisionEnter2D", new Collision2D { transform = collider.transform, otherCollider = receiver, point = point });
                }
            }
        }
        touching = overlapping;
    }

    static float Middle(float a, float aSize, float b, float bSize) =>
        (Math.Max(a - aSize / 2f, b - bSize / 2f) + Math.Min(a + aSize / 2f, b + bSize / 2f)) / 2f;
}

public abstract class Collider2D : Component
{
    public abstract Bounds bounds { get; }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1f, 1f);

    public override Bounds bounds =>
        new Bounds { center = transform.position, size = new Vector3(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y), 0f) };
}

public struct Bounds
{
    public Vector3 center, size;
}

// What the receiver ran into, and otherCollider, the receiver's own collider.
public class Collision2D
{
    public Transform transform;
    public Collider2D otherCollider;
    internal Vector2 point;

    public GameObject gameObject => transform.gameObject;

    public ContactPoint2D GetContact(int index) => new ContactPoint2D { point = point };
}

public struct ContactPoint2D
{
    public Vector2 point;
}
