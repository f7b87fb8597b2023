// A plain stand-in for the engine's player loop and scene loading, for host/ to drive: scenes are
// builders registered by name, a frame is 0.02 s, and messages are called in the engine's order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
    // The builder of each scene, by the name that SceneManager.LoadScene takes.
    public static readonly Dictionary<string, Action> scenes = new();
    public static readonly List<GameObject> objects = new();
    public static string sceneName { get; private set; }

    internal static double now;
    internal static string pendingScene;
    internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
    static readonly Dictionary<GameObject, double> destroys = new();
    static bool building;

    // An asset that Instantiate copies: outside the scene, never updated or found.
    public static GameObject Prefab(string name) => new GameObject(name, false);

    // Removes every object not kept by DontDestroyOnLoad, builds the scene, then wakes its objects;
    // a load asked for before is dropped.
    public static void Load(string name) {
        pendingScene = null;
        foreach (GameObject gone in objects.Where(o => !o.kept).ToList()) {
            Remove(gone);
        }
        building = true;
        scenes[name]();
        building = false;
        sceneName = name;
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
            Wake(behaviour);
        }
    }

    // One frame: the physics step, Start and Update, due Invoke calls and destroys, then a scene
    // load asked for during the frame.
    public static void Frame() {
        now += Time.deltaTime;
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) {
            body.Step();
        }
        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours) {
            Wake(behaviour);
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy)) {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy)) {
            behaviour.Send("Update");
        }
        foreach (var call in invokes.Where(c => c.due <= now + 1e-6).ToList()) {
            invokes.Remove(call);
            if (call.behaviour != null) {
                call.behaviour.Send(call.method);
            }
        }
        foreach (GameObject gone in destroys.Where(d => d.Value <= now + 1e-6).Select(d => d.Key).ToList()) {
            Remove(gone);
        }
        Input.keysDown.Clear();
        if (pendingScene != null) {
            Load(pendingScene);
        }
    }

    internal static void Wake(MonoBehaviour behaviour) {
        GameObject owner = behaviour?.gameObject;
        if (owner != null && !behaviour.awoken && !building && objects.Contains(owner) && owner.activeInHierarchy) {
            behaviour.awoken = true;
            behaviour.Send("Awake");
        }
    }

    internal static GameObject Clone(GameObject original) {
        GameObject copy = new GameObject(original.name + "(Clone)");
        Transform from = original.transform;
        (copy.transform.position, copy.transform.localScale, copy.transform.rotation) = (from.position, from.localScale, from.rotation);
        copy.components.AddRange(original.components.Where(c => !(c is Transform)).Select(c => c.CopyTo(copy)));
        foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>()) {
            Wake(behaviour);
        }
        return copy;
    }

    // The earliest time asked for wins.
    internal static void Destroy(GameObject obj, float t) {
        double due = now + t;
        destroys[obj] = destroys.TryGetValue(obj, out double earlier) ? Math.Min(earlier, due) : due;
    }

    static void Remove(GameObject gone) {
        gone.destroyed = true;
        objects.Remove(gone);
        destroys.Remove(gone);
    }
}
