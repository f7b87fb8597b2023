/*
 * Looks up the current Paddle every frame and exposes it through a read-only property.
 */
using UnityEngine;

public class Library : MonoBehaviour
{
    private Paddle _paddle;

    void Update(){
        _paddle = FindObjectOfType<Paddle>();
    }

    public Paddle paddle
    {
        get { return _paddle; }
    }
}
