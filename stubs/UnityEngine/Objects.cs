// A plain stand-in for the Unity engine (not the engine itself): its objects and components,
// with only the members that the game's scripts, the example host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, kept;

        // True when the object is there and not destroyed, as the game's tests of an object expect.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void DontDestroyOnLoad(Object target) => target.kept = true;

        // Components of the type on active objects, in an array of that element type.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components)
                .Where(type.IsInstanceOfType).ToArray();
            var array = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return array;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.pending.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public AudioSource audio => GetComponent<AudioSource>();
        public Light light => GetComponent<Light>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();

        // Calls the method of that name on each enabled behaviour of this object, as physics does.
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.audio;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.time + time, rate = repeatRate });
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 up { get; private set; } = new Vector3(0, 1, 0);

        // Turns the position and the orientation by angle degrees about the axis through point.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var k = axis.normalized;
            var radians = angle * Math.PI / 180;
            position = point + Rotate(position - point, k, radians);
            up = Rotate(up, k, radians);
        }

        // Faces the target: up becomes the world's up made square to the direction of the target.
        public void LookAt(Transform target)
        {
            var forward = (target.position - position).normalized;
            up = (new Vector3(0, 1, 0) - forward * Vector3.Dot(forward, new Vector3(0, 1, 0))).normalized;
        }

        static Vector3 Rotate(Vector3 v, Vector3 k, double angle) =>
            v * (float)Math.Cos(angle) + Vector3.Cross(k, v) * (float)Math.Sin(angle)
            + k * (Vector3.Dot(k, v) * (float)(1 - Math.Cos(angle)));
    }

    // No sound device here: a source keeps its volume, and Play has nothing to play on.
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void Play() { }
    }

    public enum LightShadows { None, Hard }

    public class Light : Behaviour
    {
        public LightShadows shadows;
        public float intensity = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        bool sleeping;
        public void Sleep() => sleeping = true;
        public bool IsSleeping() => sleeping;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }
}
