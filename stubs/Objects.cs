// Stand-in for the game engine (UnityEngine), which is a whole engine and not rebuilt: its objects and
// components, with only the members the scripts in src/ call. No renderer, no gravity, no hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool alive => true;

        // A destroyed object tests false, as in the engine.
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && obj.alive;

        // Copies the whole object that original is or belongs to, and returns the copy of original.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copy = source.Copy(position, rotation);
            return (T)(original is GameObject ? (Object)copy : copy.components[source.components.IndexOf(original as Component)]);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool active { get; set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal override bool alive => !destroyed;
        internal bool live => active && !destroyed;
        public Transform transform => (Transform)components[0];

        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(o => o.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(o => o.tag == tag).ToArray();

        // A copy's fields that point at parts of this object point at the copy's parts.
        internal GameObject Copy(Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer };
            var copies = new Dictionary<object, object> { [this] = copy };
            copy.components = components.Select(c => (Component)(copies[c] = c.Clone())).ToList();
            foreach (var component in copy.components)
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object part && copies.TryGetValue(part, out var own))
                            field.SetValue(component, own);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool alive => gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public ConstantForce constantForce => gameObject.GetComponent<ConstantForce>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine to its first yield now; the frame loop resumes it when it is due.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public Vector3 forward => rotation * Vector3.forward;
    }

    // Every enabled collider is a sphere of radius 0.5 around its object's position.
    public class Collider : Component
    {
        internal const float radius = 0.5f;

        public bool enabled = true;
    }

    // Mass 1 and no gravity: a body that is not kinematic moves by its velocity, which its
    // object's ConstantForce accelerates.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class ConstantForce : Component
    {
        public Vector3 force;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
    }

    public class Animator : Component
    {
        ImmutableDictionary<string, bool> bools = ImmutableDictionary<string, bool>.Empty;

        public void SetBool(string name, bool value) => bools = bools.SetItem(name, value);
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // No projection: the point moves the ray's start by (x, y) world units.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), transform.forward);
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly ContactPoint[] contacts;

        internal Collision(GameObject other, Vector3 point, Vector3 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point, normal = normal } };
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
