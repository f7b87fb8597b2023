/*
 * A base class for pickups. Each frame it converts the pickup's position to screen pixels and
 * destroys the pickup once it is past a screen edge and still moving outward.
 */
using UnityEngine;

public class Power : MonoBehaviour
{
    private Camera _camera;
    private Rigidbody2D _rigidbody2D;

    void Awake(){
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _camera = Camera.main;
    }

    void Update()
    {
        Vector2 position = _camera.WorldToScreenPoint(transform.position);
        if ((position.x < 0 && _rigidbody2D.velocity.x < 0) || (position.x > _camera.pixelWidth && _rigidbody2D.velocity.x > 0)){
            Destroy(gameObject);
        }
        if ((position.y < 0 && _rigidbody2D.velocity.y < 0) || (position.y > _camera.pixelHeight && _rigidbody2D.velocity.y > 0)){
            Destroy(gameObject);
        }
    }
}
