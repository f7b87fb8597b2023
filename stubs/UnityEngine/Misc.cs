// A plain stand-in for the engine's time, input, camera, art and sound: no rendering and no real
// sound, only the state that the scripts of src/ read and host/ sets.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime => 0.02f;
}

public enum KeyCode { Escape }

public static class Input
{
    // The Horizontal axis that host/ holds, from -1 to 1.
    public static float horizontal;
    internal static readonly HashSet<KeyCode> keysDown = new();

    public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0f;

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

    // The key is down in the next frame only.
    public static void Press(KeyCode key) => keysDown.Add(key);
}

public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}

public class Camera : Component
{
    public float orthographicSize = 5f;
    public int pixelWidth = 1600;
    public int pixelHeight = 900;

    public static Camera main => FindObjectOfType<Camera>();

    // Pixels from the bottom-left corner of the visible rectangle, orthographicSize high above the middle.
    public Vector3 WorldToScreenPoint(Vector3 position) {
        float pixelsPerUnit = pixelHeight / (2f * orthographicSize);
        return new Vector3((position.x - transform.position.x) * pixelsPerUnit + pixelWidth / 2f,
            (position.y - transform.position.y) * pixelsPerUnit + pixelHeight / 2f, position.z);
    }
}

// A blank placeholder: art has a name and nothing else.
public class Sprite : Object
{
    public Sprite(string name) {
        this.name = name;
    }
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class AudioSource : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}
