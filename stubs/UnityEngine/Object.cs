// Stand-in for Unity's objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { layer = original.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (Component component in original.components.Skip(1))
        {
            var clone = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            // Copies public and [SerializeField] values as they are, so a field pointing into the
            // original still does; Unity remaps such references to the copy.
            foreach (FieldInfo field in component.GetType().GetFields(Members).Where(field => field.IsPublic || field.IsDefined(typeof(SerializeField))))
            {
                field.SetValue(clone, field.GetValue(component));
            }
        }
        // Only OnEnable is sent here; Unity calls Awake first.
        copy.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Message("OnEnable"));
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal readonly Scene scene;
    public string name;
    public int layer;

    public GameObject(string name) : this(name, SceneManager.GetActiveScene())
    {
    }

    internal GameObject(string name, Scene scene)
    {
        this.name = name;
        this.scene = scene;
        scene?.objects.Add(this);
        Attach(new Transform());
    }

    public Transform transform => (Transform)components[0];

    public T AddComponent<T>() where T : Component, new()
    {
        T component = Attach(new T());
        if (scene != null)
        {
            (component as MonoBehaviour)?.Message("OnEnable");
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal T Attach<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Searches only this object here; Unity also searches its children.
    /// </summary>
    public T GetComponentInChildren<T>() => GetComponent<T>();

    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { routine = routine };
        SceneManager.GetActiveScene().coroutines.Add(coroutine);
        coroutine.Step();
        return coroutine;
    }

    public void StopCoroutine(Coroutine coroutine) => coroutine.done = true;

    internal void Message(string method, params object[] arguments) => GetType().GetMethod(method, Members)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}

public class SerializeField : Attribute
{
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type requiredComponent)
    {
    }
}

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName, menuName;
}

// Not part of Unity: the Inspector's work.
public static class Inspector
{
    public static T Set<T>(T target, string field, object value)
    {
        target.GetType().GetField(field, Object.Members).SetValue(target, value);
        return target;
    }

    // Out of the scene, as a prefab asset is: only its copies play.
    public static GameObject Prefab(string name) => new GameObject(name, null);
}
