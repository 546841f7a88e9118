// Plain stand-in for the Unity engine and UNet: only what the plug-in calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; } }
public struct Quaternion { public static Quaternion identity; }
public class Transform { public Vector3 position, eulerAngles; }
public class MonoBehaviour : Object { }

public class Object
{
    public string name;
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => new GameObject { name = original.name, transform = { position = position } };
}

public class GameObject : Object
{
    readonly Dictionary<Type, object> components = new Dictionary<Type, object>();
    public Transform transform = new Transform();
    /// <summary>
    /// A missing component is created and kept here, unlike Unity, where GetComponent returns null.
    /// </summary>
    public T GetComponent<T>() where T : new() => (T)(components.TryGetValue(typeof(T), out object c) ? c : components[typeof(T)] = new T());
}
}

namespace UnityEngine.SceneManagement { public class SceneManager { } }

namespace UnityEngine.Networking
{
public static class NetworkServer
{
    public static bool active;
    public static readonly List<GameObject> spawned = new List<GameObject>();
    public static void Spawn(GameObject obj) => spawned.Add(obj);
}
}
