// Stand-in for the Unity engine: the members that the scripts and the start call, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Unlike Unity, the copy keeps the plain name, without "(Clone)", and gets none of the
    /// original's components.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position = default, Quaternion rotation = default) =>
        new GameObject(original.name) { transform = new Transform { position = position, rotation = rotation } };
}

public class GameObject : Object
{
    public static List<GameObject> scene = new();
    public Transform transform = new();
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new() { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName)
    {
        foreach (Component c in components)
            c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// Returns only the object's own components; Unity also searches its children.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().ToArray();
}

public class MonoBehaviour : Component
{
}

public class Transform
{
    /// <summary>
    /// localScale starts at zero here, while in Unity it starts at one.
    /// </summary>
    public Vector3 position, localScale;
    public Quaternion rotation;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new(0, 1);
    public static Vector3 right => new(1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public class Camera : Component
{
    public float orthographicSize = 5;
}

public class Sprite : Object
{
}

public static class Application
{
    public static int targetFrameRate;
}

public enum KeyCode { Space, N, B, R }

public static class Input
{
    public static HashSet<KeyCode> keys = new();
    public static Dictionary<string, float> axes = new();
    public static bool GetKey(KeyCode key) => keys.Contains(key);
    /// <summary>
    /// True on every frame the key is held, unlike Unity's, which is true only on the press frame.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => GetKey(key);
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public class WWW
{
    public string text;
    public WWW(string url) => text = System.IO.File.ReadAllText(url.Substring("file:///".Length));
}
