// A plain stand-in for the Unity engine: only the members the scripts call, and the state a host sets each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// This is only a null check; Unity also treats destroyed objects as false.
    /// </summary>
    public static implicit operator bool(Object exists) => exists is not null;
}

public class GameObject : Object
{
    public Transform transform = new Transform();
    List<Component> components = new List<Component>();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Components without the method are skipped silently, whereas Unity by default logs an error
    /// when no component receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component;

public class Transform
{
    public Vector3 position;
    /// <summary>
    /// These are fixed world axes; in Unity they follow the rotation, which this stub lacks.
    /// </summary>
    public Vector3 up = new Vector3(0, 1, 0);
    public Vector3 forward = new Vector3(0, 0, 1);
    public Vector3 right = new Vector3(1, 0, 0);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public Vector3 angularVelocity;

    /// <summary>
    /// The mode is ignored and velocity changes at once, whereas Unity applies the change at the
    /// next physics step.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

    public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;
}

public enum ForceMode
{
    VelocityChange
}

public class Collider : Component
{
    public bool isTrigger;
}

public class SphereCollider : Collider
{
    public float radius;
}

public record struct Vector3(float x, float y, float z)
{
    public float magnitude => MathF.Sqrt(Dot(this, this));
    /// <summary>
    /// A zero-length vector gives NaN here, whereas Unity returns a zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public class AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
{
    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
        new AnimationCurve(timeStart, valueStart, timeEnd, valueEnd);

    public float Evaluate(float time) =>
        valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0f, 1f);
}

public static class Time
{
    public static float deltaTime;
}

public enum KeyCode
{
    W, A, S, D, Space, LeftShift, Q, E, Escape
}

public static class Input
{
    static HashSet<KeyCode> held = [], heldBefore = [];
    static float mouseX, mouseY;

    public static void SetFrame(IEnumerable<KeyCode> keys, float mouseXMovement, float mouseYMovement)
    {
        heldBefore = held;
        held = [.. keys];
        mouseX = mouseXMovement;
        mouseY = mouseYMovement;
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;
}

public enum CursorLockMode
{
    None, Locked
}

public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}

public class SerializeField : Attribute;

public class RangeAttribute(float min, float max) : Attribute;

public class RequireComponent(Type requiredComponent) : Attribute;
